/*
 * Shows a particle effect while the sibling PhysicBody reports its movement as inactive, and hides
 * it while that movement is active.
 */
using UnityEngine;
using UnityEngine.Events;

public class ParticuleDisplayer : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_Particule;

    private void Awake()
    {
        // Requires a PhysicBody on the same GameObject.
        PhysicBody _PhysicBody = GetComponent<PhysicBody>();
        _PhysicBody.OnMovementActiveChange += this.OnMovementActive;
    }

    private void OnMovementActive(bool _IsActive)
    {
        DisplayParticule(!_IsActive);
    }

    public void DisplayParticule(bool _IsDisplayed)
    {
        m_Particule.gameObject.SetActive(_IsDisplayed);
        // Snaps the effect back onto this object each time it is toggled.
        m_Particule.gameObject.transform.localPosition = Vector3.zero;

        if (_IsDisplayed) m_Particule.Play();
        else m_Particule.Pause();
    }
}
