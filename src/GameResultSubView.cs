/*
 * Results panel that activates one of three groups by mode type and fills only that one.
 * TimeBreakMode gets both scores and team-colored backgrounds. BestOfSeriesMode gets dots filled
 * by BestOfSeriesSubView.FillSeries, and TouchdownStreakMode gets dots and a cursor filled by
 * WinStreakSubView.FillSeries. The managers are cached in Awake for use in Show.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GameResultSubView : SubView
{
    [Header("Time Break")]
    public GameObject m_TimeBreakGameObject;

    [Space(6)]
    public TextMeshProUGUI m_TeamAScoreText;
    public Image m_TeamAScoreBackground;

    [Space(6)]
    public TextMeshProUGUI m_TeamBScoreText;
    public Image m_TeamBScoreBackground;

    [Header("Best of Series")]
    public GameObject m_BestOfSeriesGameObject;
    public System.Collections.Generic.List<MatchSerieDot> m_MatchSerieDots;

    [Header("Win streak")]
    public GameObject m_WinStreakGameObject;
    public System.Collections.Generic.List<MatchSerieDot> m_MatchStreakDots;
    public Image m_Cursor;

    private GameModeManager m_GameModeManager;
    private Managers.GameManager m_GameManager;
    private PlayerManager m_PlayerManager;

    protected override void Awake()
    {
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
        m_GameManager = SingletonMB<Managers.GameManager>.Instance;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;

        base.Awake();
    }

    public override void Show()
    {
        // Each group is active only when its type matches. A mode of none of these types leaves
        // all three inactive, and the branches below then fill nothing.
        m_TimeBreakGameObject.SetActive(m_GameModeManager.GameMode is TimeBreakMode);
        m_BestOfSeriesGameObject.SetActive(m_GameModeManager.GameMode is BestOfSeriesMode);
        m_WinStreakGameObject.SetActive(m_GameModeManager.GameMode is TouchdownStreakMode);

        if (m_GameModeManager.GameMode is TimeBreakMode)
        {
            m_TeamAScoreText.text = m_GameManager.ScoreTeamA.ToString();
            m_TeamBScoreText.text = m_GameManager.ScoreTeamB.ToString();

            // Each background takes the matching team's dark color from PlayerManager's team info.
            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAInfos.ColorData.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBInfos.ColorData.m_TeamDarkColor);
        }
        else if (m_GameModeManager.GameMode is BestOfSeriesMode)
        {
            BestOfSeriesSubView.FillSeries(ref m_MatchSerieDots);
        }
        else if (m_GameModeManager.GameMode is TouchdownStreakMode)
        {
            // The streak fill also receives the cursor image alongside the dot list.
            WinStreakSubView.FillSeries(ref m_MatchStreakDots, m_Cursor);
        }

        // Base Show runs only after the active group's content has been written.
        base.Show();
    }

    public void SetTeamColorTo(Team _Team, Color _Color)
    {
        // Any team other than A or B leaves both backgrounds unchanged.
        switch(_Team)
        {
            case Team.A: m_TeamAScoreBackground.color = _Color; break;
            case Team.B: m_TeamBScoreBackground.color = _Color; break;
        }
    }
}
