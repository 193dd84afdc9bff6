/*
 * An unlockable asset that holds a celebration animation and an icon, which Show puts on an image.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/Celebration", fileName = "CelebrationData")]
public class CelebrationData : UnlockableData
{
    public CelebrationAnim m_CelebrationAnim;
    public Sprite m_Icon;

    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
