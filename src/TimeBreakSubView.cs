using Managers;
using TMPro;

/// <summary>
/// The break between the periods of a timed match: the score and the coming period.
/// </summary>
public class TimeBreakSubView : SubView
{
    public TextMeshProUGUI m_TeamAScoreText;
    public TextMeshProUGUI m_TeamBScoreText;
    public TextMeshProUGUI m_StepText;

    public override void Show()
    {
        GameManager lGameManager = SingletonMB<GameManager>.Instance;
        m_TeamAScoreText.text = lGameManager.ScoreTeamA.ToString();
        m_TeamBScoreText.text = lGameManager.ScoreTeamB.ToString();
        m_StepText.text = SingletonMB<GameModeManager>.Instance.GameMode.GetCurrentStateText();
        base.Show();
    }
}
