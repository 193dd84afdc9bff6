/*
 * Tints the Image on this object with one team's dark color from PlayerManager. Activation, gated
 * by IsActivationForbidden, switches the image's object, refreshes and subscribes to OnTeamCreated
 * so the tint follows a newly created team. Deactivation unsubscribes, and Reset tints gray.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class TeamColorDisplayer : DataDisplayer
{
    [SerializeField] private Team m_Team;
    
    private Image m_TeamColor = null;
    private PlayerManager m_PlayerManager = null;

    private void Awake()
    {
        m_TeamColor = GetComponent<Image>();
    }
    
    protected PlayerManager PlayerManager
    {
        get { return m_PlayerManager == null ? m_PlayerManager = SingletonMB<PlayerManager>.Instance : m_PlayerManager; }
    }
    
    public void DisplayTeamColor(Color _Color)
    {
        if (m_TeamColor)
        {
            m_TeamColor.color = _Color;
        }
    }

    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive)) return;

        base.Active(_IsActive);

        m_TeamColor.gameObject.SetActive(_IsActive);

        if (_IsActive)
        {
            // The first tint comes from the team info that exists now; a later team creation
            // repaints through OnTeamCreated.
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
        DisplayTeamColor(Color.gray);
    }

    public override void Refresh()
    {
        Color lTeamColor = PlayerManager.GetTeamInfo(m_Team).ColorData.m_TeamDarkColor;
        DisplayTeamColor(lTeamColor);
    }
}
