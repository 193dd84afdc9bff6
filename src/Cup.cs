/*
 * Shows or hides one cup image, marking a filled progress slot.
 */
using UnityEngine;

public class Cup : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Image m_CupImg = default;

    public void SetCupToActive(bool _IsActive)
    {
        m_CupImg.gameObject.SetActive(_IsActive);
    }
}
