using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/Pitch", fileName = "PitchData")]
public class PitchData : UnlockableData
{
    public Pitch m_PitchPrefab;
    public Sprite m_Icon;

    /// <summary>
    /// The pitch's index among the pitches, which Pitch instances compare against.
    /// </summary>
    public int PitchID => ID;

    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
