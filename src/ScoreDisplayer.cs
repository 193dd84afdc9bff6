/*
 * Shows one team's score as text and keeps it current through GameManager's OnScoreModified event.
 * Activation, gated by IsActivationForbidden, switches the label, subscribes and pulls the score
 * from GetScoreTeam; deactivation unsubscribes. Reset shows 0.
 */
using UnityEngine;
using TMPro;
using Managers;

[RequireComponent(typeof(TextMeshProUGUI))]
public class ScoreDisplayer : DataDisplayer
{
    [SerializeField] private Team m_Team;
    
    private TextMeshProUGUI m_Score = null;
    private GameManager m_GameManager = null;

    private void Awake()
    {
        m_Score = GetComponent<TextMeshProUGUI>();
    }
    
    private GameManager GameManager
    {
        get { return m_GameManager == null ? m_GameManager = SingletonMB<GameManager>.Instance : m_GameManager; }
    }

    /// <summary>
    /// The event carries scores for any team, so only a matching scorer reaches the label: with
    /// m_Team set to one team, a score of 3 for another team is ignored.
    /// </summary>
    private void OnScoreModified(Team _Scorer, int _Score)
    {
        if (_Scorer == m_Team)
        {
            DisplayScore(_Score);
        }
    }

    public void DisplayScore(int _Score)
    {
        // Unity's implicit bool check skips the write when the label is missing or destroyed.
        if (m_Score)
        {
            m_Score.text = _Score.ToString();
        }
    }

    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive)) return;

        base.Active(_IsActive);

        m_Score.gameObject.SetActive(_IsActive);

        if (_IsActive)
        {
            GameManager.OnScoreModified += OnScoreModified;
            Refresh();
        }
        else
        {
            GameManager.OnScoreModified -= OnScoreModified;
        }
    }

    public override void Refresh()
    {
        int lScore = GameManager.GetScoreTeam(m_Team);
        
        DisplayScore(lScore);
    }

    public override void Reset()
    {
        DisplayScore(0);
    }
}
