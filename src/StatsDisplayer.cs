/*
 * Shows the user's touchdowns, tackles and yards in three text fields. Activation, gated by
 * IsActivationForbidden, switches this whole object, subscribes to GameTracker's
 * OnMatchStatsTracked and pulls the current user stats; deactivation unsubscribes. Each tracking
 * event redraws from the user entity and ignores both team entities. Reset blanks all three
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsDisplayer : DataDisplayer
{
    [SerializeField] private Text m_Touchdowns;
    [SerializeField] private Text m_Tackles;
    [SerializeField] private Text m_Yards;
    
    private GameTracker m_GameTracker = null;

    private GameTracker GameTracker
    {
        get
        {
            // Unity's null check also counts a destroyed tracker as missing, so in that case the
            // instance is fetched again.
            if (!m_GameTracker)
            {
                m_GameTracker = SingletonMB<GameTracker>.Instance;
            }
            
            return m_GameTracker;
        }
    }

    public void DisplayStats(TrackedFootballEntity _Stats)
    {
        m_Touchdowns.text = _Stats.m_Touchdowns.ToString();
        // The tackles field shows the entity's bump count.
        m_Tackles.text = _Stats.m_Bumps.ToString();
        // "F0" rounds to a whole number, so 12.6 yards shows as 13.
        m_Yards.text = _Stats.m_Yards.ToString("F0");
    }
    
    public void DisplayStats()
    {
        m_Touchdowns.text = string.Empty;
        m_Tackles.text = string.Empty;
        m_Yards.text = string.Empty;
    }
    
    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive)) return;

        base.Active(_IsActive);

        gameObject.SetActive(_IsActive);

        if ( _IsActive )
        {
            GameTracker.OnMatchStatsTracked += OnMatchStatsTracked;
            
            Refresh();
        }
        else
        {
            GameTracker.OnMatchStatsTracked -= OnMatchStatsTracked;
        }
    }

    private void OnMatchStatsTracked(TrackedFootballEntity _User, TrackedFootballEntity _TeamA, TrackedFootballEntity _TeamB)
    {
        Debug.Log("On Match Stats Tracked");
        Debug.Log($"Touchdown : {_User.m_Touchdowns}");

        DisplayStats(_User);
    }

    public override void Reset()
    {
        DisplayStats();
    }

    public override void Refresh()
    {
        // When GetUserStats reports no stats, the fields keep whatever they already showed.
        if (m_GameTracker.GetUserStats(out TrackedFootballEntity lEntity))
        {
            DisplayStats(lEntity);
        }
    }
}
