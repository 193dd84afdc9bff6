/*
 * Timed match whose team sizes are set at construction, split into ModeValue periods: each
 * OnGameOver closes one, and the match ends once ModeValue periods are done and either time is up
 * or golden goal is on. The higher score wins, equal scores give a Draw, and the state text names
 * halves or quarters. XP is 15 for a win or 3 otherwise, plus team A's score.
 */
using UnityEngine;

public class OneVersusMany : GameMode
{ 
    public const int c_WinXP = 15;
    public const int c_LoseXP = 3;

    private int m_NbPlayerTeamA = 0;
    private int m_NbPlayerTeamB = 0;

    public int m_CurrentTime;

    public OneVersusMany(int _NbPlayerTeamA, int _NbPlayerTeamB)
    {
        m_NbPlayerTeamA = _NbPlayerTeamA;
        m_NbPlayerTeamB = _NbPlayerTeamB;
    }

    /// <summary>
    /// Returns team B's size and gives team A's through the out parameter.
    /// </summary>
    public override int GetNbTeamPlayers(out int _NbPlayerTeamA)
    {
        _NbPlayerTeamA = m_NbPlayerTeamA;
        return m_NbPlayerTeamB;
    }

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_CurrentTime = 0;
    }

    public override void OnGameBreak()
    {
        
    }

    public override UserPlayerData GetUserPlayerData()
    {
        return UserPlayerData.NoBallHolderSlowDown;
    }

    public override UserCollisionProfil GetUserCollisionProfil()
    {
        return UserCollisionProfil.NeverSlowDown;
    }

    public override bool IsOver()
    {
        // Golden goal alone counts as time over; without it, the clock must be at or below zero.
        bool lIsTimeOver = (GameManager.TimeLeft <= 0 && !GameManager.IsGoldenGoal()) || GameManager.IsGoldenGoal();
        return m_CurrentTime >= GameModeManager.ModeValue && lIsTimeOver;
    }

    public override OpponentGenerationRules GetOpponentGenerationRules()
    {
        return new OpponentGenerationRules(TeamBatch.RandomizerV1);
    }

    public override bool IsWinner(Team _Team)
    {
        // Stays false until the match is over, and stays false for both teams on a tie.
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
        // Only the clock is reloaded here; the scores are not reset between periods.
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
                // Half 1 while no period has finished, half 2 after that.
                return RunTimeLocalization.GetTranslation("Game_Half") + " " + (m_CurrentTime < 1 ? 1 : 2);
            }
            if (GameModeManager.ModeValue == 4)
            {
                int _Quarter = m_CurrentTime + 1;
                return RunTimeLocalization.GetTranslation("Game_Quarter") + " " + _Quarter;
            }
        }
        // Other values, such as 3, give the base empty text.
        return base.GetCurrentStateText();
    }

    public override int GetRewardXP(MatchResult _Result)
    {
        // A win with 4 points gives 15 + 4 = 19 XP; a draw or loss with 2 points gives 3 + 2 = 5.
        return (_Result == MatchResult.Success ? c_WinXP : c_LoseXP) + GameManager.ScoreTeamA;
    }
}
