using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/BallSkin", fileName = "BallSkinData")]
public class BallSkinData : UnlockableData
{
    public BallSkin m_BallSkinPrefab;
    public Sprite m_Icon;

    /// <summary>
    /// The skin's index among the ball skins, which BallSkin instances compare against.
    /// </summary>
    public int SkinID => ID;

    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
