/*
 * Shows the rank icon sprite of one team, picked by m_Team, taken from PlayerManager's team info.
 * Activation is gated by IsActivationForbidden, then the image's object is switched and refreshed
 * when turned on. Reset clears the sprite to null.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RankIconDisplayer : DataDisplayer
{
    /// <summary>
    /// Selects whose team info Refresh reads, so separate instances can show different teams.
    /// </summary>
    [SerializeField] private Team m_Team;
    
    private Image m_RankIcon = null;
    private PlayerManager m_PlayerManager = null;

    private void Awake()
    {
        m_RankIcon = GetComponent<Image>();
    }
    
    private PlayerManager PlayerManager
    {
        get { return m_PlayerManager == null ? m_PlayerManager = SingletonMB<PlayerManager>.Instance : m_PlayerManager; }
    }
    
    public void DisplayRankIcon(Sprite _Icon)
    {
        if (m_RankIcon)
        {
            m_RankIcon.sprite = _Icon;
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
        DisplayRankIcon(null);
    }

    public override void Refresh()
    {
        TeamInfos lTeamInfo = PlayerManager.GetTeamInfo(m_Team);
        
        DisplayRankIcon(lTeamInfo.RankIcon);
    }
}
