/*
 * Shows one team's name from PlayerManager in a TextMeshPro label. Activation, gated by
 * IsActivationForbidden, switches the label, refreshes and subscribes to OnTeamCreated so the name
 * updates when a team is created; deactivation unsubscribes.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class TeamNameDisplayer : DataDisplayer
{
    [SerializeField] private Team m_Team;
    
    private TextMeshProUGUI m_TeamName = null;
    private PlayerManager m_PlayerManager = null;

    private void Awake()
    {
        m_TeamName = GetComponent<TextMeshProUGUI>();
    }
    
    protected PlayerManager PlayerManager
    {
        get { return m_PlayerManager == null ? m_PlayerManager = SingletonMB<PlayerManager>.Instance : m_PlayerManager; }
    }
    
    public void DisplayName(string _Name)
    {
        if (m_TeamName)
        {
            m_TeamName.text = _Name;
        }
    }

    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive)) return;

        base.Active(_IsActive);

        m_TeamName.gameObject.SetActive(_IsActive);

        if (_IsActive)
        {
            // The first name comes from the current team info; a later team creation rewrites it
            // through OnTeamCreated.
            Refresh();
            PlayerManager.OnTeamCreated += OnTeamCreated;
        }
        else
        {
            PlayerManager.OnTeamCreated -= OnTeamCreated;
        }
    }

    private void OnTeamCreated()
    {
        Refresh();
    }

    public override void Reset()
    {
        // A placeholder built from the enum value's name: a value named A shows "TEAM A".
        DisplayName($"TEAM {m_Team}");
    }

    public override void Refresh()
    {
        TeamInfos lTeamInfo = PlayerManager.GetTeamInfo(m_Team);
        DisplayName(lTeamInfo.Name);
    }
}
