/*
 * Bonus round where the user's tackles and collected diamonds each add one to an objective
 * counter, which is then paid out as both XP and currency. Every change goes through
 * ObjectiveProgress, which raises OnObjectiveChanged, and each pickup or tackle shows the diamond
 * effect 13 units above the player. Team A always wins; the round sets one user against twelve
 * opponents without a ball and ends after ModeValue periods once time has run out.
 */
using UnityEngine;

public class BonusModeTackle : GameObjectiveMode
{
    /// <summary>
    /// Setting this property also raises OnObjectiveChanged, so Init's reset to zero notifies
    /// listeners too.
    /// </summary>
    private int ObjectiveProgress
    {
        get { return m_ObjectiveProgress; }
        set 
        { 
            m_ObjectiveProgress = value;
            OnObjectiveChanged();
        }
    }

    private Player m_User;
    private int m_ObjectiveProgress;
    private GameModeFx m_GameModeFx;

    public int m_CurrentTime;

    public BonusModeTackle()
    {
        Collectable.OnCollectableCollect += OnCollectableCollect;
        // Subscribing here rather than in Init means the handlers exist for the object's whole
        // lifetime; a mode that is no longer the current one leaves the static event at the next
        // pickup, and the finalizer removes the rest.
        SingletonMB<PlayerManager>.Instance.OnUserCreated += OnUserCreated;
        m_GameModeFx = SingletonMB<GameModeFx>.Instance;
    }

    ~BonusModeTackle()
    {
        Collectable.OnCollectableCollect -= OnCollectableCollect;
        SingletonMB<PlayerManager>.Instance.OnUserCreated -= OnUserCreated;
    }

    private void OnUserCreated(Player _User)
    {
        // Moves the tackle handler from the previous user to the new one, so only the current
        // user's bumps count, and each counts once.
        if (m_User)
        {
            m_User.m_MoveSystem.OnBumpEnemy -= OnTackle;
        }
        m_User = _User;
        _User.m_MoveSystem.OnBumpEnemy += OnTackle;
    }

    private void OnTackle(Player _Player)
    {
        ObjectiveProgress += 1;
        m_GameModeFx.FxDisplayer(m_GameModeFx.m_FxDiamondCollect, _Player.transform.position + Vector3.up * 13, _Player.transform);
       
    }

    private void OnCollectableCollect(Collectable _Collectable, Player _Player)
    {
        // Once another mode is current, the handler removes itself from the static event and
        // ignores the pickup.
        if (GameModeManager.GameMode != this)
        {
            Collectable.OnCollectableCollect -= OnCollectableCollect;
            return;
        }

        // Only diamonds add progress; other collectables do nothing here.
        if (_Collectable is Diamond)
        {
            ObjectiveProgress += 1;
            m_GameModeFx.FxDisplayer(m_GameModeFx.m_FxDiamondCollect, _Player.transform.position + Vector3.up * 13, _Player.transform);
        }
    }

    #region Base Behaviors
    public override void Init()
    {
        base.Init();
        ObjectiveProgress = 0;
    }

    public override bool IsOvertimeActive()
    {
        return false;
    }

    public override int GetNbTeamPlayers(out int _NbPlayerTeamA)
    {
        _NbPlayerTeamA = 1;
        // Returns the team B size, twelve, and sets team A to the single user.
        return 12;
    }

    public override bool IsIntroActive()
    {
        return true;
    }

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_CurrentTime = 0;
    }

    public override bool IsBallActive()
    {
        return false;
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
        // Time counts as over when the clock is at or below zero, or whenever golden goal is
        // active, whatever the clock says.
        bool lIsTimeOver = (GameManager.TimeLeft <= 0 && !GameManager.IsGoldenGoal()) || GameManager.IsGoldenGoal();
        // m_CurrentTime counts OnGameOver calls, so with ModeValue 2 the round ends only after the
        // second period's game over, with time out.
        return m_CurrentTime >= GameModeManager.ModeValue && lIsTimeOver;
    }

    public override string GetModeTitle()
    {
        return "Diamond Rush";
    }

    public override string GetModeDescription()
    {
        return "Tackle Them All!!!";
    }

    public override OpponentGenerationRules GetOpponentGenerationRules()
    {
        return new OpponentGenerationRules(BonusMode.Tackle);
    }

    public override bool IsWinner(Team _Team)
    {
        return _Team == Team.A;
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        m_CurrentTime += 1;
    }

    public override void OnGameStopBreak()
    {
        GameManager.ReloadTime();
    }

    /// <summary>
    /// Always Success, in line with IsWinner's fixed team A win.
    /// </summary>
    public override MatchResult MatchResult
    {
        get
        {
            return MatchResult.Success;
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
    /// <summary>
    /// The result is ignored; XP equals the objective count, the same as the currency reward.
    /// </summary>
    public override int GetRewardXP(MatchResult _Result)
    {
        return ObjectiveProgress;
    }
    public override int GetRewardCurrency()
    {
        return ObjectiveProgress;
    }

    public override bool IsDataDisplayerActive(DataDisplayer _DataDisplayer)
    {
        if (_DataDisplayer is CountDownDisplayer)
        {
            return true;
        }
        if (_DataDisplayer is GameModeObjectiveDisplayer)
        {
            return true;
        }
        if (_DataDisplayer is GameModeObjectiveIconDisplayer)
        {
            return true;
        }
        return false;
    }

    public override EUnlockingMethod GetObjectiveType()
    {
        return EUnlockingMethod.CURRENCY;
    }

    public override string GetGameObjectiveProgress()
    {
        // Shown as a gain, for example "+ 5" after five tackles or diamonds.
        return "+ " + ObjectiveProgress;
    }
    #endregion
}
