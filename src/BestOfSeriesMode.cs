/*
 * Runs a best-of series over ModeValue games: each game over credits the side with the higher
 * score, and the first side to reach a majority wins. Player wins fill m_SeriesWon from the front
 * and enemy wins from the back, so the array reads as a timeline of the series. OnGameInit must
 * run before any game ends, since it sizes the array and sets the win target.
 */
using UnityEngine;

public class BestOfSeriesMode : GameMode
{
    public int m_PlayerSeries;
    public int m_EnemySeries;
    public Team[] m_SeriesWon;
    public MatchResult m_LastResult;

    /// <summary>
    /// This is the majority of ModeValue: 5 gives 3, and 4 also gives 3.
    /// </summary>
    private int m_GamesToWin;

    public override bool IsOver()
    {
        return m_PlayerSeries >= m_GamesToWin || m_EnemySeries >= m_GamesToWin;
    }

    public override bool IsWinner(Team _Team)
    {
        switch(_Team)
        {
            case Team.A:
                return m_PlayerSeries >= m_GamesToWin;
            case Team.B:
                return m_EnemySeries >= m_GamesToWin;
        }
        return false;        
    }

    public override string GetCurrentStateText()
    {
        if (GameModeManager.ModeValue > 1)
        {
            int _Step = GetCurrentStep() + 1;
            return RunTimeLocalization.GetTranslation("Game_Match") + " " + _Step;
        }
        return base.GetCurrentStateText();
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        int _Result = GameManager.ScoreTeamA - GameManager.ScoreTeamB;
        if (_Result > 0)
        {
            m_SeriesWon[m_PlayerSeries] = Team.A;
            m_PlayerSeries += 1;
            m_LastResult = MatchResult.Success;
        }
        else if (_Result < 0)
        {
            // Enemy wins count down from the last slot, so with 5 slots the first goes to index 4
            // and the second to 3.
            m_SeriesWon[m_SeriesWon.Length - (m_EnemySeries + 1)] = Team.B;
            m_EnemySeries += 1;
            m_LastResult = MatchResult.Defeat;
        }
        else
        {
            // A draw credits nobody and leaves the step count unchanged.
            m_LastResult = MatchResult.Draw;
        }
    }
    public override void OnLoadExtraTime()
    {
        // Takes back one enemy win. With 5 games and enemy wins in slots 4, 3 and 2, the count
        // drops to 2 and slot 2, which is index m_GamesToWin - 1, is cleared.
        m_EnemySeries -= 1;
        m_GamesToWin = (GameModeManager.ModeValue / 2) + 1;
        m_SeriesWon[m_GamesToWin - 1] = Team.None;
        base.OnLoadExtraTime();
    }

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_GamesToWin = (GameModeManager.ModeValue / 2) + 1;
        m_SeriesWon = new Team[GameModeManager.ModeValue];
        for(int i = 0; i < m_SeriesWon.Length; i++)
            m_SeriesWon[i] = Team.None;
    }

    public override void OnGameBreak()
    {
        
    }

    public override void OnGameStopBreak()
    {
        // Scores go back to zero between games, so each game is judged on its own score
        // difference.
        GameManager.ResetScore();
        GameManager.ReloadTime();
    }

    public override int GetCurrentStep()
    {
        return m_PlayerSeries + m_EnemySeries;
    }

    public override int GetPlayerProgression()
    {
        return m_PlayerSeries;
    }

    public override int GetEnemyProgression()
    {
        return m_EnemySeries;
    }

    public MatchResult GetLastResult()
    {
        return m_LastResult;
    }

    public override void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        base.GetGameProgress(out _ScoreA, out _ScoreB);
        _ScoreA += m_PlayerSeries;
        _ScoreB += m_EnemySeries;
    }
}
