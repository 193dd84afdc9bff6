/*
 * Tints the Image on this object with the color of the player's current rank from RankingManager.
 * Active returns untouched when IsActivationForbidden reports true. Otherwise it switches the
 * image's object and refreshes on activation. Reset tints white.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RankColorDisplayer : DataDisplayer
{
    private Image m_RankIcon = null;
    private RankingManager m_RankingManager = null;

    private void Awake()
    {
        m_RankIcon = GetComponent<Image>();
    }
    
    private RankingManager RankingManager
    {
        get { return m_RankingManager == null ? m_RankingManager = SingletonMB<RankingManager>.Instance : m_RankingManager; }
    }
    
    public void DisplayRankColor(Color _Color)
    {
        if (m_RankIcon)
        {
            m_RankIcon.color = _Color;
        }
    }

    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive)) return;

        base.Active(_IsActive);

        m_RankIcon.gameObject.SetActive(_IsActive);
        
        if (_IsActive)
        {
            Refresh();
        }
    }

    public override void Reset()
    {
        DisplayRankColor(Color.white);
    }

    /// <summary>
    /// The rank is read on each call, so the tint is only as current as the last Active(true) or
    /// explicit Refresh.
    /// </summary>
    public override void Refresh()
    {
        RankingInfo lRanking = RankingManager.CurrentRank();
        
        DisplayRankColor(lRanking.RankColor);
    }
}
