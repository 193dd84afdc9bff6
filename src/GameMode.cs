/*
 * Abstract base for every game mode, giving the defaults for match flow, HUD, rewards, opponents
 * and team sizes that modes override. Manager singletons are cached on first use through the
 * GameManager and GameModeManager properties, or up front by Init. Several base members read the
 * m_GameManager field directly instead of the property, so Init has to run before GetGameProgress,
 * OnTouchDown or OnRVShownWhileFailure is called.
 */
using Managers;
using UnityEngine;

public abstract class GameMode
{
    public abstract void OnGameBreak();
    public abstract bool IsOver();
    public abstract bool IsWinner(Team _Team);

    private GameManager m_GameManager;
    private GameModeManager m_GameModeManager;

    protected int m_XPReward;
    protected int m_CurrencyReward;

    /// <summary>
    /// Fetches the singleton on first access and reuses it after that.
    /// </summary>
    protected GameManager GameManager
    {
        get
        {
            if (m_GameManager == null)
            {
                m_GameManager = SingletonMB<GameManager>.Instance;
            }
            return m_GameManager;
        }
    }

    protected GameModeManager GameModeManager
    {
        get
        {
            if (m_GameModeManager == null)
            {
                m_GameModeManager = SingletonMB<GameModeManager>.Instance;
            }
            return m_GameModeManager;
        }
    }

    public virtual void Init()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
    }
    /// <summary>
    /// The base result has no draw: anything but a team A win, a tie included, is a Defeat.
    /// </summary>
    public virtual MatchResult MatchResult
    {
        get
        {
            if (IsWinner(Team.A))
            {
                return MatchResult.Success;
            }
            return MatchResult.Defeat;
        }
    }

    public virtual string GetGameObjectiveProgress()
    {  
        return "";
    }


    /// <summary>
    /// Default HUD: the score, stats, rank icon, team colour, team name and countdown displayers
    /// show, and any other displayer is hidden.
    /// </summary>
    public virtual bool IsDataDisplayerActive(DataDisplayer _DataDisplayer)
    {
        if (_DataDisplayer is ScoreDisplayer)
        {
            return true;
        }
        if (_DataDisplayer is StatsDisplayer)
        {
            return true;
        }
        if (_DataDisplayer is RankIconDisplayer)
        {
            return true;
        }
        if (_DataDisplayer is TeamColorDisplayer)
        {
            return true;
        }
        if (_DataDisplayer is TeamNameDisplayer)
        {
            return true;
        }
        if (_DataDisplayer is CountDownDisplayer)
        {
            return true;
        }
        return false;
    }

    public virtual bool IsOvertimeActive()
    {
        return true;
    }
    public virtual bool IsExtraTimeActive()
    {
        return true;
    }

    /// <summary>
    /// Plain current scores; modes that track a series add their own progress on top.
    /// </summary>
    public virtual void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        _ScoreA = m_GameManager.ScoreTeamA;
        _ScoreB = m_GameManager.ScoreTeamB;
    }

    public abstract int GetCurrentStep();
    public abstract int GetPlayerProgression();
    public abstract int GetEnemyProgression();

    public virtual void OnGameInit()
    {
    }

    public virtual void OnTouchDown(Team _ScoringTeam)
    {
        // Any team other than A, Team.None included, scores for team B.
        if (_ScoringTeam == Team.A)
            m_GameManager.ScoreTeamA++;
        else
            m_GameManager.ScoreTeamB++;
    }

    public virtual void OnGameOver()
    {
    }

    public virtual void OnGameStopBreak()
    {
    }

    public virtual void OnLoadExtraTime()
    {
    }

    public virtual string GetModeTitle()
    {
        return "Ranked Match";
    }

    public virtual string GetModeDescription()
    {
        return "";
    }

    public virtual void OnRVShownWhileFailure()
    {
        // OnRVShownWhileFailure loads extra time through the game manager.
        m_GameManager.LoadExtraTime();
    }

    public virtual string GetCurrentStateText()
    {
        return string.Empty;
    }

    public virtual int GetRewardXP(MatchResult _Result)
    {
        return m_XPReward;
    }

    public virtual int GetRewardCurrency()
    {
        return m_CurrencyReward;
    }

    public virtual bool IsCountDown()
    {
        return true;
    }

    public virtual OpponentGenerationRules GetOpponentGenerationRules()
    {
        // Ranked matchmaking against the medium premade batch, with handicap on.
        return new OpponentGenerationRules(MatchmakingType.Rank, TeamBatch.PremadeV1Medium, _HandicapEnabled: true);
    }

    public virtual bool IsIntroActive()
    {
        return false;
    }

    public virtual UserPlayerData GetUserPlayerData()
    {
        return UserPlayerData.Standard;
    }

    public virtual UserCollisionProfil GetUserCollisionProfil()
    {
        return UserCollisionProfil.Standard;
    }

    public virtual int GetNbTeamPlayers(out int _NbPlayerTeamA)
    {
        // Six players per side by default; the return value is team B's size.
        _NbPlayerTeamA = 6;
        return 6;
    }

    public virtual bool IsBallActive()
    {
        return true;
    }

    public virtual EUnlockingMethod GetObjectiveType()
    {
        return EUnlockingMethod.NONE;
    }
}
