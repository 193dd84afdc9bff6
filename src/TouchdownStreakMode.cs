/*
 * Streak game mode where each touchdown settles one golden-goal round: a team A touchdown raises
 * the streak and a team B touchdown lowers it by one. The mode ends when the streak reaches the
 * mode value. OnTouchDown logs analytics, shifts a two-deep history of streaks and results, then
 * updates totals and the best step. OnRVShownWhileFailure rolls that history back one step and
 * restarts at kickoff, and scores are reset with golden goal forced at init and after each break.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TouchdownStreakMode : GameMode
{
    /// <summary>
    /// XP per win and per loss, used by GetRewardXP.
    /// </summary>
    public const int c_WinXP = 4;
    public const int c_LoseXP = 1;
    public bool LastGameWasLost { get; private set; }
    public int m_AnteLastStreak;
    public int m_LastStreak;
    public int m_MostAdvancedStep = 0;
    public int m_CurrentStreak = 0;
    public MatchResult m_AnteLastResult;
    public MatchResult m_LastResult;

    public int m_TotalWins = 0;
    public int m_TotalLosses = 0;

    public override bool IsOver()
    {
        // With ModeValue 5, the mode ends once the streak is back up to 5.
        return this.m_CurrentStreak >= this.GameModeManager.ModeValue;
    }

    public override bool IsWinner(Team _Team)
    {
        // Team B never wins the mode; its touchdowns only lower the streak.
        return _Team == Team.A && IsOver();
    }

    public override void OnGameInit()
    {
        base.OnGameInit();
        this.m_CurrentStreak = 0;
        this.m_LastStreak = 0;
        this.m_AnteLastStreak = 0;
        this.m_MostAdvancedStep = 0;
        this.GameManager.ResetScore();
        this.GameManager.SetTime(0);
        this.m_TotalWins = 0;
        this.m_TotalLosses = 0;
        this.GameManager.ForceGoldenGoal();
    }

    public override void OnTouchDown(Team _Team)
    {
        // Runs before any counter changes, so the logged streak is the value before this
        // touchdown.
        TrackStats(_Team);
        LastGameWasLost = (_Team == Team.B);
        this.m_AnteLastResult = this.m_LastResult;
        this.m_LastResult = (_Team == Team.A) ? MatchResult.Success : MatchResult.Defeat;
        if (this.m_LastResult == MatchResult.Success)
        {
            this.m_TotalWins++;
        }
        else if (this.m_LastResult == MatchResult.Defeat)
        {
            this.m_TotalLosses++;
        }

        // Shift order matters: the ante-last value takes the last value before the last value
        // takes the current one. This keeps the values that OnRVShownWhileFailure restores.
        this.m_AnteLastStreak = this.m_LastStreak;
        this.m_LastStreak = this.m_CurrentStreak;
        int _losingPoints = -1;
        // In this cohort, a loss keeps the streak instead of lowering it.
        if (DalmevanSauce.GetPlayerCohort() == "With_AB_5StreakNoLose")
        {
            _losingPoints = 0;
        }
        // With ModeValue 5: a streak of 2 plus a win gives 3, and a loss gives 1. A loss at 0
        // clamps to 0, and a win at 5 stays at 5.
        this.m_CurrentStreak = Mathf.Clamp(this.m_CurrentStreak + ((_Team == Team.A) ? 1 : _losingPoints), 0, this.GameModeManager.ModeValue);

        if (this.m_MostAdvancedStep < this.m_CurrentStreak)
            this.m_MostAdvancedStep = this.m_CurrentStreak;
        base.OnTouchDown(_Team);
    }


    public override bool IsDataDisplayerActive(DataDisplayer _DataDisplayer)
    {
        // The as-cast yields null on a type mismatch, and that null tests false, so each check
        // acts as a type test.
        if (_DataDisplayer as StatsDisplayer)
            return true;

        if (_DataDisplayer as RankIconDisplayer)
            return true;

        if (_DataDisplayer as TeamNameDisplayer)
            return true;

        if (_DataDisplayer as TeamColorDisplayer)
            return true;

        if (_DataDisplayer as GameModeStepDisplayer)
            return true;

        return false;
    }

    private void TrackStats(Team _Team)
    {
        string streak = m_CurrentStreak.ToString();
        string result = _Team == Team.A ? "victory" : "defeat";
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("touchdownstreak:" + streak + ":" + result);

        // The streak of 4 here is the value before this win, and m_TotalWins has not been
        // incremented yet, hence the +1.
        if (_Team == Team.A && m_CurrentStreak == 4)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("touchdownstreak:" + "complete");
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("touchdownstreak:" + "completeVictories:" + (m_TotalWins + 1));
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("touchdownstreak:" + "completeDefeats:" + m_TotalLosses);
        }
    }

    public int GetLastStep()
    {
        return this.m_LastStreak;
    }

    public int GetMostAdvancedStep()
    {
        return this.m_MostAdvancedStep;
    }

    public override void OnGameBreak()
    {

    }

    public override void OnRVShownWhileFailure()
    {
        // Rolls back one touchdown; totals, LastGameWasLost and the best step keep their values.
        this.m_LastResult = m_AnteLastResult;
        this.m_CurrentStreak = this.m_LastStreak;
        this.m_LastStreak = this.m_AnteLastStreak;

        this.ResetToGoldenGoal();
        this.GameManager.LoadKickOff();
    }

    public override string GetCurrentStateText()
    {
        if (GameModeManager.ModeValue > 1)
        {
            // Step 0 reads as match 1, and step 2 as match 3.
            int matchNumber = (GetCurrentStep()) + 1;
            return RunTimeLocalization.GetTranslation("Game_Match") + " " + matchNumber;
        }

        return base.GetCurrentStateText();
    }

    public override void OnGameStopBreak()
    {
        this.ResetToGoldenGoal();
    }

    private void ResetToGoldenGoal()
    {
        this.GameManager.ResetScore();
        this.GameManager.SetTime(0);
        this.GameManager.ForceGoldenGoal();
    }

    public override int GetCurrentStep()
    {
        return this.m_CurrentStreak;
    }

    public override int GetPlayerProgression()
    {
        // This is the raw match score, which is reset at each golden-goal round.
        return GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return GameManager.ScoreTeamB;
    }

    public MatchResult GetLastResult()
    {
        return this.m_LastResult;
    }

    public override void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        // Three losses force -2. Otherwise the result is the current step plus or minus one: step
        // 2 after a win gives 3, and after a loss gives 1.
        int _losingLimit = 3;

        if (m_TotalLosses >= _losingLimit)
        {
            _ScoreA = -2;
        }
        else
        {
            _ScoreA = GetCurrentStep() + (LastGameWasLost ? -1 : 1);
        }

        _ScoreB = 0;
    }

    public override int GetRewardXP(MatchResult _Result)
    {
        // Ignores _Result: 3 wins and 2 losses give 3*4 + 2*1 = 14 XP.
        return (m_TotalWins * c_WinXP + m_TotalLosses * c_LoseXP);
    }
}
