/*
 * Makes a pitch GameObject visible only while the pitch manager's current pitch data carries this
 * pitch's ID.
 */
using UnityEngine;
using UnityEngine.Events;

[DefaultExecutionOrder(10)]
public class Pitch : MonoBehaviour
{
    public int PitchID { get; set; }

    public void Init(int _ID = -1)
    {
        // A negative ID keeps the current PitchID, so calling Init() with no argument only
        // subscribes.
        if (_ID >= 0)
            PitchID = _ID;

        SingletonMB<PitchManager>.Instance.OnPitchModified += OnPitchChanged;
    }

    private void OnDestroy()
    {
        // The manager may already be gone during shutdown, hence the check.
        if (SingletonMB<PitchManager>.Instance)
            SingletonMB<PitchManager>.Instance.OnPitchModified -= OnPitchChanged;
    }

    private void OnPitchChanged(PitchData _Newpitch)
    {
        // Null data hides every pitch.
        this.DisplayPitch(_Newpitch != null && _Newpitch.PitchID == PitchID);
    }

    public void DisplayPitch(bool _IsDisplayed)
    {
        this.gameObject.SetActive(_IsDisplayed);
    }
}
