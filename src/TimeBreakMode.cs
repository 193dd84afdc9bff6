/*
 * Timed match over ModeValue periods, with default team sizes and opponents: each OnGameOver
 * counts one period, the higher score wins and equal scores draw. XP is 10 for a win or 1
 * otherwise, plus team A's score.
 */
using UnityEngine;

public class TimeBreakMode : GameMode
{
    public const int c_WinXP = 10;
    public const int c_LoseXP = 1;

    public int m_CurrentTime;

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_CurrentTime = 0;
    }

    public override bool IsOver()
    {
        // && binds tighter than ||, so this is true when golden goal is on, or when the clock has
        // run out without it.
        bool lIsTimeOver = GameManager.TimeLeft <= 0 && !GameManager.IsGoldenGoal() || GameManager.IsGoldenGoal();
        // With ModeValue 4, the match can end only after the fourth OnGameOver.
        return m_CurrentTime >= GameModeManager.ModeValue && lIsTimeOver;
    }

    public override bool IsWinner(Team _Team)
    {
        // False for every team before IsOver is true, and false for both teams on a tie.
        bool _IsWinner = false;
        if (IsOver())
        {
            switch (_Team)
            {
                case Team.A:
                    _IsWinner = GameManager.ScoreTeamA > GameManager.ScoreTeamB;
                    break;
                case Team.B:
                    _IsWinner = GameManager.ScoreTeamB > GameManager.ScoreTeamA;
                    break;
                default:
                    break;
            }
        }
        return _IsWinner;
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        m_CurrentTime += 1;
    }

    public override void OnGameStopBreak()
    {
        // Reloads only the clock; the scores are left as they are.
        GameManager.ReloadTime();
    }

    public override MatchResult MatchResult
    {
        get
        {
            if (GameManager.ScoreTeamA > GameManager.ScoreTeamB)
            {
                return MatchResult.Success;
            }
            else if (GameManager.ScoreTeamB > GameManager.ScoreTeamA)
            {
                return MatchResult.Defeat;
            }
            else
            {
                return MatchResult.Draw;
            }
        }
    }

    public override void OnGameBreak()
    {

    }

    public override int GetCurrentStep()
    {
        return m_CurrentTime;
    }

    public override int GetPlayerProgression()
    {
        return GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return GameManager.ScoreTeamB;
    }

    public override string GetCurrentStateText()
    {
        if (GameModeManager.ModeValue > 1)
        {
            if (GameModeManager.ModeValue == 2)
            {
                return RunTimeLocalization.GetTranslation("Game_Half") + " " + (m_CurrentTime < 1 ? 1 : 2);
            }
            if (GameModeManager.ModeValue == 4)
            {
                // Quarters are numbered from 1, so after two finished periods this shows quarter
                // 3.
                int _Quarter = m_CurrentTime + 1;
                return RunTimeLocalization.GetTranslation("Game_Quarter") + " " + _Quarter;
            }
        }
        return base.GetCurrentStateText();
    }

    public override int GetRewardXP(MatchResult _Result)
    {
        // For example, a loss with 2 points gives 1 + 2 = 3 XP, and a win with 3 points gives 10 +
        // 3 = 13.
        return (_Result == MatchResult.Success ? c_WinXP : c_LoseXP) + GameManager.ScoreTeamA;
    }
}
