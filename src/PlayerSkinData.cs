using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/PlayerSkin", fileName = "PlayerSkinData")]
public class PlayerSkinData : UnlockableData
{
    /// <summary>
    /// Matched against PlayerSkin.m_SkinID to choose which skin object shows.
    /// </summary>
    public int m_SkinID;
    /// <summary>
    /// Pooled by PoolManager under m_Key.
    /// </summary>
    public GameObject m_SkinPrefab;
    public Vector3 m_PrefabPositionOffset;
    /// <summary>
    /// When set, the skin keeps its own material whatever the team colour.
    /// </summary>
    public bool m_IsMaterialLocked;
    /// <summary>
    /// Lowest rank at which opponents can be drawn with this skin.
    /// </summary>
    public int m_MinLevel;
    public int m_RandomWeight;
    public Sprite m_Icon;

    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
