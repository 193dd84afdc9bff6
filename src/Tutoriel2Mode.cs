/*
 * Second training mode: team A gets two players and the same value is returned, with no countdown.
 * It ends once team A has scored twice, always reports success with 2 XP and 100 currency, and
 * tracks team A touchdowns separately for the "x/2" objective text.
 */
using UnityEngine;

public class Tutoriel2Mode : GameObjectiveMode
{
    private int m_ObjectiveProgress;
    private int ObjectiveProgress
    {
        get { return m_ObjectiveProgress; }
        set
        {
            m_ObjectiveProgress = value;
            // Each assignment raises OnObjectiveChanged, even when the value is unchanged.
            OnObjectiveChanged.Invoke();
        }
    }

    public override int GetNbTeamPlayers(out int _NbPlayerTeamA)
    {
        _NbPlayerTeamA = 2;
        // The out value sets team A to two players; the return value is also 2.
        return 2;
    }

    public override bool IsOver()
    {
        // ScoreTeamA > 1 ends the game on the second team A touchdown.
        return GameManager.ScoreTeamA > 1;
    }

    public override bool IsWinner(Team _Team)
    {
        // Every team is reported as a winner, matching the fixed Success result.
        return true;
    }

    public override int GetCurrentStep()
    {
        return 0;
    }

    public override int GetPlayerProgression()
    {
        return GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return GameManager.ScoreTeamB;
    }

    public override bool IsCountDown()
    {
        return false;
    }

    public override bool IsOvertimeActive()
    {
        return true;
    }

    public override void OnGameOver()
    {
        // Adds nothing to the base game-over handling.
        base.OnGameOver();
    }

    public override void OnGameStopBreak()
    {
        // After a break, the timer is reloaded and the scores are kept.
        this.GameManager.ReloadTime();
    }

    public override MatchResult MatchResult
    {
        get
        {
            return MatchResult.Success;
        }
    }

    public override void OnGameBreak()
    {

    }

    public override int GetRewardXP(MatchResult _Result)
    {
        return 2;
    }

    public override int GetRewardCurrency()
    {
        return 100;
    }

    public override string GetModeTitle()
    {
        return "Training " + 2 + "/3";
    }

    public override bool IsIntroActive()
    {
        return true;
    }

    public override string GetModeDescription()
    {
        return "Score 2 Touchdowns!";
    }

    public override string GetGameObjectiveProgress()
    {
        // Shows "0/2", then "1/2", then "2/2" as team A scores.
        return ObjectiveProgress + "/2";
    }

    public override void OnTouchDown(Team _ScoringTeam)
    {
        // Base handling runs first; touchdowns by team B leave the objective unchanged.
        base.OnTouchDown(_ScoringTeam);
        if (_ScoringTeam == Team.A)
            ObjectiveProgress++;
    }

    public override bool IsDataDisplayerActive(DataDisplayer _DataDisplayer)
    {
        // Only these four displayer types are shown; any other returns false.
        if (_DataDisplayer as TeamNameDisplayer)
            return true;

        if (_DataDisplayer as TeamColorDisplayer)
            return true;

        if (_DataDisplayer as ScoreDisplayer)
            return true;

        if (_DataDisplayer as GameModeObjectiveDisplayer)
            return true;
        return false;
    }
}
