/*
 * Checks single rules by calling the game's objects directly inside a kicked-off GameRun, where
 * the jobs above only send commands. It covers each mode's scoring and results, the diamond rush
 * progression after a win, tackles, bumps and ball possession, delayed actions, ranks and XP,
 * saved values, unlock challenges, weighted picks, purchases and matchmaking. Match rules are
 * staged by placing players and forcing their physics bodies through FaceOff and Set, then running
 * a few frames. Runs that need a mode or a saved state get it from a cohort name or a prefs file
 * seeded with JSON, such as tutorielStepCompleted 3 or diamondRushProgress 3.
 */
using System.Linq;
using Managers;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the scene the program builds.</summary>
public class GameModeRuleTests
{
    [Fact]
    public void TheStreakGoesUpOnAWinDownOnALossNeverBelowZeroAndEndsAtFive()
    {
        using var run = new GameRun();
        run.Kickoff();
        var mode = (TouchdownStreakMode)GameRun.Get<GameModeManager>().GameMode;
        // A loss at step 0 leaves it at 0; two wins then a loss give 0, 1, 2, 1, with Defeat as
        // the last result.
        mode.OnTouchDown(Team.B);
        Assert.Equal(0, mode.GetCurrentStep());
        mode.OnTouchDown(Team.A);
        mode.OnTouchDown(Team.A);
        mode.OnTouchDown(Team.B);
        Assert.Equal(1, mode.GetCurrentStep());
        Assert.Equal(MatchResult.Defeat, mode.GetLastResult());

        // The rewarded video adds the lost round back (1 to 2) and turns the last result into
        // Success.
        mode.OnRVShownWhileFailure();
        Assert.Equal(2, mode.GetCurrentStep());
        Assert.Equal(MatchResult.Success, mode.GetLastResult());

        for (int i = 0; i < 3; i++)
            mode.OnTouchDown(Team.A);
        Assert.True(mode.IsOver());
        Assert.Equal(MatchResult.Success, mode.MatchResult);
        // Team A scored five touchdowns and Team B two (steps 0, 0, 1, 2, 1, then 2, 3, 4, 5), so
        // the XP matches the touchdown counts and the video adds none.
        Assert.Equal(5 * TouchdownStreakMode.c_WinXP + 2 * TouchdownStreakMode.c_LoseXP, mode.GetRewardXP(MatchResult.Success));
    }

    [Fact]
    public void InTheNoLoseCohortALostRoundKeepsTheStreak()
    {
        // The saved tutorial step is needed to get the streak mode; in this cohort a loss after
        // one win keeps the step at 1.
        using var run = new GameRun("With_AB_5StreakNoLose", GameRun.NewPrefsFile("{\"int\":{\"tutorielStepCompleted\":3}}"));
        run.Kickoff();
        var mode = (TouchdownStreakMode)GameRun.Get<GameModeManager>().GameMode;
        mode.OnTouchDown(Team.A);
        mode.OnTouchDown(Team.B);
        Assert.Equal(1, mode.GetCurrentStep());
    }

    [Fact]
    public void ATimedMatchIsDecidedByTheScoreOnceTheClockEnds()
    {
        using var run = new GameRun("With_AB_Tournament60s");
        run.Kickoff();
        var mode = (TimeBreakMode)GameRun.Get<GameModeManager>().GameMode;
        GameManager game = GameRun.Get<GameManager>();
        mode.OnTouchDown(Team.A);
        // Before the clock ends the match is neither over nor won, yet MatchResult already reads
        // Success with Team A ahead.
        Assert.False(mode.IsOver());
        Assert.False(mode.IsWinner(Team.A));
        Assert.Equal(MatchResult.Success, mode.MatchResult);
        // One Team A touchdown gives c_WinXP plus 1.
        Assert.Equal(TimeBreakMode.c_WinXP + 1, mode.GetRewardXP(MatchResult.Success));

        // Setting the time to 0 and calling OnGameOver decides the match, and TimerEnd then leads
        // to SUCCESS.
        game.SetTime(0);
        mode.OnGameOver();
        Assert.True(mode.IsOver());
        Assert.True(mode.IsWinner(Team.A));
        game.TimerEnd();
        Assert.True(run.RunUntil(GamePhase.SUCCESS, 5));
    }

    [Fact]
    public void TheTrainingStepsEndOnTheirTouchdownCountAndCannotBeLost()
    {
        using var run = new GameRun();
        run.Kickoff();
        // The three training modes run one after the other in the same match, needing one, two and
        // three Team A touchdowns.
        foreach (var (mode, goals) in new (GameObjectiveMode, int)[] { (new Tutoriel1Mode(), 1), (new Tutoriel2Mode(), 2), (new Tutoriel3Mode(), 3) })
        {
            mode.Init();
            // Resetting the score keeps the previous mode's touchdowns from being left on the
            // GameManager.
            GameRun.Get<GameManager>().ResetScore();
            // A Team B touchdown neither ends a training step nor makes it lost.
            mode.OnTouchDown(Team.B);
            for (int i = 1; i <= goals; i++)
            {
                Assert.False(mode.IsOver());
                mode.OnTouchDown(Team.A);
            }
            Assert.True(mode.IsOver());
            // The progress text reads goals over goals, e.g. "2/2" for the second step.
            Assert.Equal(goals + "/" + goals, mode.GetGameObjectiveProgress());
            Assert.Equal(MatchResult.Success, mode.MatchResult);
        }
    }

    [Fact]
    public void TheBonusRoundPaysOneForEachTackle()
    {
        using var run = new GameRun(_PrefsFile: GameRun.NewPrefsFile("{\"int\":{\"diamondRushProgress\":3}}"));
        run.Kickoff();
        var mode = (BonusModeTackle)GameRun.Get<GameModeManager>().GameMode;
        Player user = GameRun.Get<PlayerManager>().User;
        // Each direct call of OnBumpEnemy counts as one tackle, so two calls give "+ 2", 2 XP even
        // on a defeat, and 2 coins.
        user.m_MoveSystem.OnBumpEnemy(user);
        user.m_MoveSystem.OnBumpEnemy(user);
        Assert.Equal("+ 2", mode.GetGameObjectiveProgress());
        Assert.Equal(2, mode.GetRewardXP(MatchResult.Defeat));
        Assert.Equal(2, mode.GetRewardCurrency());
        // The bonus mode plays without an active ball.
        Assert.False(GameRun.Get<GameModeManager>().GameMode.IsBallActive());

        run.Run("option Restart", "wait 0.1", "click PlayButton");
        Assert.True(run.RunUntil(GamePhase.KICKOFF, 5));
        var next = (BonusModeTackle)GameRun.Get<GameModeManager>().GameMode;
        // After Restart a new bonus mode runs; a collected diamond adds to it only, and the old
        // mode stays at "+ 2".
        new GameObject("Diamond").AddComponent<Diamond>().Collect(GameRun.Get<PlayerManager>().User);
        Assert.Equal(("+ 1", "+ 2"), (next.GetGameObjectiveProgress(), mode.GetGameObjectiveProgress()));
    }

    /// <summary>
    /// Each row gives a cohort, a saved progression and the value expected after a forced SUCCESS:
    /// 3 goes to 0 in both the default and the timed cohort, 1 goes to 2 by default, and 1 stays 1
    /// in the timed and the tutorial-control cohorts.
    /// </summary>
    [Theory]
    [InlineData("", 3, 0)]
    [InlineData("", 1, 2)]
    [InlineData("With_AB_Tournament60s", 1, 1)]
    [InlineData("With_AB_Tournament60s", 3, 0)]
    [InlineData("With_Control_V8", 1, 1)]
    public void AWonMatchMovesTheDiamondRushProgression(string _Cohort, int _Progression, int _Expected)
    {
        using var run = new GameRun(_Cohort, GameRun.NewPrefsFile("{\"int\":{\"tutorielStepCompleted\":3,\"diamondRushProgress\":" + _Progression + "}}"));
        run.Kickoff();
        // The phase is forced to SUCCESS directly, so no match has to be played.
        GameRun.Get<FSMManager>().ChangePhase(GamePhase.SUCCESS);
        Assert.Equal(_Expected, GameRun.Get<DiamondRushManager>().DiamondRushProgression);
    }
}

public class MatchRuleTests
{
    /// <summary>Puts two players face to face, a few units apart, running into each other.</summary>
    private static void FaceOff(Player _Runner, Player _Target, float _RunnerSpeed, float _TargetSpeed)
    {
        // The runner starts at z = 0 heading +z and the target at z = 8 heading -z, so they meet
        // within a few frames.
        _Runner.transform.position = new Vector3(100, 0, 0);
        _Target.transform.position = new Vector3(100, 0, 8);
        Set(_Runner, Vector3.forward, _RunnerSpeed);
        Set(_Target, Vector3.back, _TargetSpeed);
    }

    private static void Set(Player _Player, Vector3 _Direction, float _Speed)
    {
        PhysicBody body = _Player.m_MoveSystem.m_PhysicBody;
        body.Direction = body.DesiredDirection = _Direction;
        body.Speed = _Speed;
        // MaxSpeed is raised when needed so the forced speed is not capped below the given value.
        body.MaxSpeed = Mathf.Max(body.MaxSpeed, _Speed);
        body.DesiredSpeed = _Speed;
    }

    [Fact]
    public void ASprintingUserTakesTheBallFromTheCarrierHeHitsAndTheCarrierFlies()
    {
        using var run = new GameRun();
        run.Kickoff();
        Player user = GameRun.Get<PlayerManager>().User;
        Player carrier = run.FirstOf(Team.B);
        Ball ball = GameRun.Get<Ball>();
        ball.Holder = carrier;
        TackleResult result = TackleResult.Nothing;
        int tackles = 0;
        // The events record the tackle outcome and count the bumps the user deals.
        user.m_MoveSystem.m_PhysicBody.OnTackleResult += (collision, tackle) => result = tackle;
        user.m_MoveSystem.OnBumpEnemy += player => tackles++;
        // The user at 60 runs into a carrier at 10, and the carrier is turned 180 degrees to face
        // the user.
        FaceOff(user, carrier, 60, 10);
        carrier.transform.rotation = Quaternion.Euler(0, 180, 0);
        run.Run("wait 0.2");
        Assert.Same(user, ball.Holder);
        Assert.Equal(MoveState.Ragdoll, carrier.State);
        Assert.Equal(MoveState.BallHolder, user.State);
        Assert.Equal(TackleResult.SuccessInterception, result);
        Assert.Equal(1, tackles);

        // Back in the pool, the ragdoll's body keeps its pose on the root wherever the ragdoll flew.
        GameObject ragdoll = Host.SceneObjects.First(g => g.name == "Ragdoll(Clone)" && g.activeSelf);
        // While flying, the ragdoll clone is rotated away from identity by more than a degree.
        Assert.True(Quaternion.Angle(Quaternion.identity, ragdoll.transform.rotation) > 1);
        // Three seconds later the clone is inactive again, and its rigidbody child's local
        // rotation is back within a degree of identity.
        run.Run("wait 3");
        Assert.False(ragdoll.activeSelf);
        Assert.True(Quaternion.Angle(Quaternion.identity, ragdoll.GetComponentInChildren<Rigidbody>(true).transform.localRotation) < 1);
    }

    [Fact]
    public void AnAiTacklerFreesTheBallWithoutTakingIt()
    {
        using var run = new GameRun();
        run.Kickoff();
        Player tackler = run.FirstOf(Team.A);
        Player carrier = run.FirstOf(Team.B);
        Ball ball = GameRun.Get<Ball>();
        ball.Holder = carrier;
        // An AI tackler at 40 against a carrier at 10: after three frames the carrier is ragdolled
        // and neither of them holds the ball.
        FaceOff(tackler, carrier, 40, 10);
        Host.Frame();
        Host.Frame();
        Host.Frame();
        Assert.NotSame(tackler, ball.Holder);
        Assert.NotSame(carrier, ball.Holder);
        Assert.Equal(MoveState.Ragdoll, carrier.State);
    }

    [Fact]
    public void TwoEqualRunnersOnlyBumpEachOther()
    {
        using var run = new GameRun();
        run.Kickoff();
        Player first = run.FirstOf(Team.A);
        Player second = run.FirstOf(Team.B);
        // At equal speeds of 30, both players are only bumped and neither goes ragdoll.
        FaceOff(first, second, 30, 30);
        run.Run("wait 0.05");
        Assert.Equal(MoveState.Bumped, first.State);
        Assert.Equal(MoveState.Bumped, second.State);
    }

    [Fact]
    public void TheNeverSlowDownUserIsNotBumpedWhenHitFromBehind()
    {
        // The saved progression of 3 starts the bonus mode, whose user is the one hit here.
        using var run = new GameRun(_PrefsFile: GameRun.NewPrefsFile("{\"int\":{\"diamondRushProgress\":3}}"));
        run.Kickoff();
        Player user = GameRun.Get<PlayerManager>().User;
        Player hitter = run.FirstOf(Team.B);
        user.transform.position = new Vector3(0, 0, 8);
        // The user runs at 5 toward +z with the hitter 8 units behind at 40 in the same direction.
        Set(user, Vector3.forward, 5);
        hitter.transform.position = Vector3.zero;
        Set(hitter, Vector3.forward, 40);
        run.Run("wait 0.1");
        Assert.NotEqual(MoveState.Bumped, user.State);
        Assert.NotEqual(MoveState.Ragdoll, user.State);
    }

    [Fact]
    public void AFreeBallGoesToTheNearestStandingPlayerAndFallsWhereItsCarrierIsBumped()
    {
        using var run = new GameRun();
        run.Kickoff();
        Ball ball = GameRun.Get<Ball>();
        Player near = run.FirstOf(Team.B);
        Player bumped = run.FirstOf(Team.A);
        // The bumped player at distance 1 is closer than the other at 6, but the ball still goes
        // to the standing one after one frame.
        bumped.transform.position = new Vector3(1, 0, 0);
        bumped.State = MoveState.Bumped;
        near.transform.position = new Vector3(0, 0, 6);
        Host.Frame();
        Assert.Same(near, ball.Holder);

        float yard = -1;
        ball.OnBallHolderChange += (holder, last, yards) => yard = yards;
        // Bumping the carrier at z = 250 drops the ball at once on that spot, with no frame run,
        // and the event reports 75 yards.
        near.transform.position = new Vector3(40, 0, 250);
        near.State = MoveState.Bumped;
        Assert.Null(ball.Holder);
        Assert.Equal(new Vector3(40, 0, 250), ball.transform.position);
        Assert.Equal(75, yard, 3);
    }

    [Fact]
    public void EachTeamScoresOverTheGoalLineItAttacks()
    {
        using var run = new GameRun();
        run.Kickoff();
        Team scorer = Team.None;
        GameRun.Get<Ball>().OnTouchDown += (team, player) => scorer = team;
        Player carrier = run.FirstOf(Team.B);
        GameRun.Get<Ball>().Holder = carrier;
        // At z = 499 Team B has not scored; at z = -501 it has, so Team B scores toward -z.
        carrier.transform.position = new Vector3(0, 0, 499);
        Host.Frame();
        Assert.Equal(Team.None, scorer);
        carrier.transform.position = new Vector3(0, 0, -501);
        Host.Frame();
        Assert.Equal(Team.B, scorer);
        Assert.Equal(1, GameRun.Get<GameManager>().ScoreTeamB);
    }

    [Fact]
    public void ADashNeedsAFullGauge()
    {
        using var run = new GameRun();
        run.Kickoff();
        PhysicBody body = GameRun.Get<PlayerManager>().User.m_MoveSystem.m_PhysicBody;
        // A 0.3-second hold does not fill the gauge, so the release adds at most 1 to the speed.
        run.Run("touch 540 600", "move 540 900", "wait 0.3");
        float speed = body.Speed;
        run.Run("release");
        Assert.True(body.Speed <= speed + 1, $"{speed} -> {body.Speed}");
    }

    [Fact]
    public void DelayedActionsRunInRealTimeAndOnlySkippableOnesEndOnATap()
    {
        using var run = new GameRun();
        int skippable = 0, dash = 0;
        // With timeScale at 0, game time stands still; the second action passes false and so
        // cannot be ended by a tap.
        Time.timeScale = 0;
        GameRun.Get<ActionDelayManager>().DelayAction(1f, () => skippable++);
        GameRun.Get<ActionDelayManager>().DelayAction(1f, () => dash++, false);
        // The tap ends only the skippable action; the other one runs after a second of real time,
        // and no ActionDelay clone is left.
        run.Run("touch 10 10", "release");
        Assert.Equal((1, 0), (skippable, dash));
        run.Run("wait 1");
        Assert.Equal((1, 1), (skippable, dash));
        Assert.DoesNotContain(Host.SceneObjects, g => g.name == "ActionDelay(Clone)");
    }
}

public class MetaRuleTests
{
    [Fact]
    public void XpClimbsTheRanksPayingEachRankReachedAndStopsAtTheChampion()
    {
        using var run = new GameRun();
        RankingManager ranking = GameRun.Get<RankingManager>();
        int reached = 0;
        ranking.OnRankUp += rank => reached = rank;
        // Tutoriel1Mode is set so that each RefreshXP call adds that mode's success reward.
        GameRun.Get<GameModeManager>().GameMode = new Tutoriel1Mode();
        for (int i = 0; i < 13; i++)
            ranking.RefreshXP(GamePhase.SUCCESS);
        RankingInfo info = ranking.CurrentRank();
        // Thirteen successes reach rank 2, the last rank-up event reported 2, and the bar reads 1
        // of 20.
        Assert.Equal((2, 1, 1, 20), (info.Rank, reached - 1, info.Xp, info.XpToReach));
        // Each rank reached pays 10 coins, so ranks 1 and 2 give 20.
        Assert.Equal(20, GameRun.Get<UserInfo>().Currency);
        Assert.Equal("Rookie I", RunTimeLocalization.GetRank(info.RankStep) + " " + info.RankDivision);

        // A second BecomeChampion stays on the last rank with 0 XP.
        ranking.BecomeChampion();
        ranking.BecomeChampion();
        Assert.Equal(ranking.m_RankData.m_Ranks.Length - 1, ranking.CurrentRank().Rank);
        Assert.Equal(0, ranking.CurrentRank().Xp);
        // At the top rank the opponent's rank is always that rank or the one below, over 20 draws.
        for (int i = 0; i < 20; i++)
            Assert.InRange(ranking.DefineRankTeamB(ranking.CurrentRank().Rank), ranking.CurrentRank().Rank - 1, ranking.CurrentRank().Rank);
    }

    [Fact]
    public void SavedValuesComeBackAtTheNextRunWithTheirDefaultsBefore()
    {
        string prefs = GameRun.NewPrefsFile();
        using (var run = new GameRun(_PrefsFile: prefs) { KeepPrefs = true })
        {
            var number = new PersistentVariable<int>("testInt", 7);
            var ratio = new PersistentVariable<float>("testFloat", 0.5f);
            var flag = new PersistentVariable<bool>("testBool", true);
            var text = new PersistentVariable<string>("testString", "none");
            // Unsaved keys give back the defaults passed in.
            Assert.Equal((7, 0.5f, true, "none"), (number.Value, ratio.Value, flag.Value, text.Value));
            number.Value = 3;
            ratio.Value = 1.25f;
            flag.Value = false;
            text.Value = "saved";
            UserInfo.s_PersistentNickname = null;
            UserInfo.s_PersistentVibration = null;
            GameRun.Get<UserInfo>().Name = "Saved";
            GameRun.Get<UserInfo>().IsVibration = false;
        }
        using (var run = new GameRun(_PrefsFile: prefs))
        {
            // New variables built with the same keys read the saved values instead of their
            // defaults.
            Assert.Equal((3, 1.25f, false, "saved"), (new PersistentVariable<int>("testInt", 7).Value, new PersistentVariable<float>("testFloat", 0.5f).Value,
                new PersistentVariable<bool>("testBool", true).Value, new PersistentVariable<string>("testString", "none").Value));
            Assert.Equal(("Saved", false), (GameRun.Get<UserInfo>().Name, GameRun.Get<UserInfo>().IsVibration));
        }
    }

    [Fact]
    public void ChallengesCountOnlyLockedItemsAndCurrencyItemsUnlockOnlyWhenBought()
    {
        using var run = new GameRun();
        InventoryManager inventory = GameRun.Get<InventoryManager>();
        UnlockableData green = inventory.GetTeamColor(2);
        GameRun.Get<UserInfo>().AddCurrency(500);
        // Coins added count toward the challenge of the locked green colour, but it unlocks only
        // through Buy, which also marks it as new.
        Assert.Equal(500, green.Progress);
        Assert.False(green.Unlocked);
        green.Buy();
        Assert.True(green.Unlocked);
        Assert.True(green.Novelty);

        UnlockableData distance = inventory.GetCelebration(7);
        // The distance challenge starts at 100 and rises to 130 over these carries and the final
        // drop of the ball.
        distance.Progress = 100;
        run.Kickoff();
        Ball ball = GameRun.Get<Ball>();
        ball.Holder = GameRun.Get<PlayerManager>().User;
        ball.transform.position = new Vector3(0, 0, 100);
        ball.Holder = run.FirstOf(Team.A);
        ball.transform.position = new Vector3(0, 0, 300);
        ball.Holder = null;
        Assert.Equal(130, distance.Progress, 3);
        // A lost match sets it back to 0, as its timeframe is a single game.
        GameRun.Get<FSMManager>().ChangePhase(GamePhase.FAILURE);
        Assert.Equal(0, distance.Progress);
        Assert.Equal(EUnlockingTimeframe.ONE_GAME, distance.m_UnlockingTimeframe);
    }

    [Fact]
    public void TheOpponentNeverWearsTheUsersColour()
    {
        using var run = new GameRun();
        InventoryManager inventory = GameRun.Get<InventoryManager>();
        // Equipping logs an event; over 30 picks the opponent's colour is never the user's colour
        // 4.
        inventory.Equip(ShopView.EShopCategory.COLOR, 4);
        Assert.Contains("[GameAnalytics] equip:COLOR:4", run.Output.ToString());
        for (int i = 0; i < 30; i++)
            Assert.NotEqual(4, inventory.GetOpponentTeamColor().ID);
        // An ID of -1 gives celebration 0 but no pitch at all.
        Assert.Equal(0, inventory.GetCelebration(-1).ID);
        Assert.Null(inventory.GetPitch(-1));
    }

    [Fact]
    public void ADestroyedPitchNoLongerHearsThePitchChoice()
    {
        using var run = new GameRun();
        Pitch pitch = GameRun.Get<PitchManager>().GetComponentsInChildren<Pitch>(true)[1];
        // Destroy takes effect with the next frame, after which the pitch's handler is gone from
        // OnPitchModified.
        Object.Destroy(pitch.gameObject);
        Host.Frame();
        Assert.DoesNotContain<object>(pitch, GameRun.Get<PitchManager>().OnPitchModified.GetInvocationList().Select(d => d.Target));
    }

    [Fact]
    public void WeightedPicksSkipZeroWeights()
    {
        using var run = new GameRun();
        InventoryManager inventory = GameRun.Get<InventoryManager>();
        CelebrationData[] items = Enumerable.Range(0, 3).Select(i => inventory.GetCelebration(i)).ToArray();
        // A zero weight is never picked; it is set back to 1 afterwards because the change is made
        // on the inventory's own item.
        items[0].m_Ponderation = 0;
        for (int i = 0; i < 30; i++)
            Assert.NotEqual(0, inventory.GetRandom(items).ID);
        items[0].m_Ponderation = 1;
    }

    [Fact]
    public void ThePayToSkipButtonShowsOnlyWhenTheUserCanPay()
    {
        using var run = new GameRun();
        run.Kickoff();
        // At 49 coins the pay-to-skip button is hidden; one more coin reaches 50 and shows it at
        // once.
        GameRun.Get<UserInfo>().AddCurrency(49);
        run.Touchdown(run.FirstOf(Team.B));
        Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK));
        Assert.False(GameRun.Find("SkipVideoButton").activeInHierarchy);
        GameRun.Get<UserInfo>().AddCurrency(1);
        Assert.True(GameRun.Find("SkipVideoButton").activeInHierarchy);
    }

    [Fact]
    public void TheFirstGamesOfTheNoAdsCohortRelaxTheInterstitialsUntilThreeRounds()
    {
        using var run = new GameRun("With_NoAdsFirstGames");
        run.Kickoff();
        // Two more kickoffs after the first: the log shows 600 seconds between interstitials, then
        // 30 seconds somewhere after that first entry.
        for (int i = 0; i < 2; i++)
            GameRun.Get<FSMManager>().ChangePhase(GamePhase.KICKOFF);
        string output = run.Output.ToString();
        Assert.Contains("Interstitial conditions: 600 s between", output);
        Assert.Contains("Interstitial conditions: 30 s between", output.Substring(output.IndexOf("600 s")));
    }

    [Fact]
    public void GivingUpInExtraTimeShowsTheFailureResultsThenTheMenu()
    {
        using var run = new GameRun("With_AB_Tournament60s");
        run.Kickoff();
        run.Touchdown(run.FirstOf(Team.B));
        // Zeroing the clock and ending the timer while Team B leads gives EXTRATIME.
        GameRun.Get<GameManager>().SetTime(0);
        GameRun.Get<GameManager>().TimerEnd();
        Assert.True(run.RunUntil(GamePhase.EXTRATIME, 5));
        run.Run("click GiveUpButton");
        Assert.Equal(GamePhase.FAILURE, run.Phase);
        Assert.Contains("views: CurrencyView, FailureView", run.Screen());
        // Giving up shows the failure results with XP 1/10 and the sad animation, then Continue
        // returns to the menu.
        Assert.Contains("FailureXp: 1/10", run.Screen());
        Assert.Equal("sad", GameRun.Find("CelebrationStage").GetComponentInChildren<Animator>().CurrentState);
        run.Run("click FailureContinueButton", "wait 0.1");
        Assert.Equal(GamePhase.MAIN_MENU, run.Phase);
    }

    [Fact]
    public void ACompletedPurchaseGivesItsProduct()
    {
        using var run = new GameRun();
        IAPManager purchases = GameRun.Get<IAPManager>();
        purchases.OnPurchaseComplete("com.samplestudio.ballmayhem.diamond2");
        // The diamond pack gives 1050 coins and names the amount in the reward popup.
        Assert.Equal(1050, GameRun.Get<UserInfo>().Currency);
        Assert.Contains("RewardDescription: 1050", run.Screen());
        // The no-ads product turns premium on and hides the banner; the weekly membership ends on
        // the main menu.
        purchases.OnPurchaseComplete("com.samplestudio.ballmayhem.noads");
        Assert.True(DalmevanSauce.IsPremium());
        Assert.Contains("RewardTitle: NO-ADS PURCHASED!", run.Screen());
        Assert.Contains("[Ads] Banner hidden", run.Output.ToString());
        purchases.OnPurchaseComplete("com.samplestudio.ballmayhem.membershipweekly");
        Assert.Equal(GamePhase.MAIN_MENU, run.Phase);
    }

    [Fact]
    public void RankMatchmakingPicksTheOpponentFromTheUsersRank()
    {
        using var run = new GameRun(_PrefsFile: GameRun.NewPrefsFile("{\"int\":{\"userXp\":10000}}"));
        run.Kickoff();
        // A saved XP of 10000 makes the debug text name this opponent set.
        Assert.Equal("V1Medium4", GameRun.Find("DebugInfo").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AnOpponentThatScoresPlaysOnAsTheEasierTeamFromTheNextKickoff()
    {
        // A saved XP of 150 gives the opponent set V1Medium2; after Team B scores and a tap, the
        // next kickoff uses V1Medium1.
        using var run = new GameRun("With_AB_Tournament60s", GameRun.NewPrefsFile("{\"int\":{\"userXp\":150}}"));
        run.Kickoff();
        Assert.Contains("DebugInfo: V1Medium2", run.Screen());
        run.Touchdown(run.FirstOf(Team.B));
        run.Run("touch 540 960", "release");
        Assert.True(run.RunUntil(GamePhase.KICKOFF, 5));
        Assert.Contains("DebugInfo: V1Medium1", run.Screen());
        Player opponent = run.FirstOf(Team.B);
        // The opponent now uses the Level1 attacker data and the Level1 character's top speed.
        Assert.Same(Resources.Load<PlayerData>("Players/Level1Attacker"), opponent.GetComponent<IAController>().m_PlayerData);
        Assert.Equal(Resources.Load<CharacterData>("Characters/Level1").m_MovementCaracs.m_MaxSpeed, opponent.m_MoveSystem.m_PhysicBody.OverallMaxSpeed);
    }
}
