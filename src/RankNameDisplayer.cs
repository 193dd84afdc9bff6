/*
 * Shows the player's current rank as text, joining a localized rank name and its division. Active
 * is gated by IsActivationForbidden, switches the label's object and refreshes on activation;
 * Reset blanks the label.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class RankNameDisplayer : DataDisplayer
{
    private TextMeshProUGUI m_RankText = null;
    private RankingManager m_RankingManager = null;

    private void Awake()
    {
        m_RankText = GetComponent<TextMeshProUGUI>();
    }
    
    private RankingManager RankingManager
    {
        get { return m_RankingManager == null ? m_RankingManager = SingletonMB<RankingManager>.Instance : m_RankingManager; }
    }
    
    public void DisplayRankName(string _RankName)
    {
        if ( m_RankText )
        {
            m_RankText.text = _RankName;
        }
    }

    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive)) return;

        base.Active(_IsActive);

        m_RankText.gameObject.SetActive(_IsActive);

        if (_IsActive)
        {
            Refresh();
        }
    }

    public override void Reset()
    {
        DisplayRankName("");
    }

    public override void Refresh()
    {
        RankingInfo lRanking = RankingManager.CurrentRank();
        // Localized step text, a space, then the division: a step localized as X with division 2
        // gives "X 2".
        string lRankName = $"{RunTimeLocalization.GetRank(lRanking.RankStep)} {lRanking.RankDivision}";
        
        DisplayRankName(lRankName);
    }
}
