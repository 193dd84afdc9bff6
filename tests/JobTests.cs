/*
 * Drives whole runs of the game through GameRun and checks them from the outside. Each fact builds
 * a fresh scene with a chosen cohort and, where needed, a PlayerPrefs file seeded from JSON. It
 * then sends typed commands (click, touch, move, wait, release, key, option), runs frames until a
 * GamePhase is reached, and reads the phase, the Screen() text, the log kept in Output and
 * singleton state. JobTests follows a match from the menu to the results; MetaJobTests covers the
 * menus, shop, purchases, settings, saved stats, debug options and cohort variants. Runs that
 * continue each other share one prefs file, and the first sets KeepPrefs so its Dispose leaves the
 * file for the second.
 */
using System.IO;
using System.Linq;
using Dalmevan.LevelViews;
using Managers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of shared/PLAN.md, run from the start as a user runs the program.</summary>
public class JobTests
{
    [Fact]
    public void StartOpensTheMainMenuThenTheSubscriptionPopup()
    {
        // No click is needed to reach SUBSCRIPTION: the GameRun constructor already loads scene 1
        // and runs one frame, and the ads lines are printed during that start.
        using var run = new GameRun();
        Assert.Contains("[Ads] Cross promo shown", run.Output.ToString());
        Assert.Contains("[Ads] Banner shown", run.Output.ToString());
        Assert.Equal(GamePhase.SUBSCRIPTION, run.Phase);
        // Screen() is matched by substring, so the "views:" entry must list exactly these names in
        // this order for the check to pass.
        Assert.Contains("views: CurrencyView, SettingsView, SubscriptionView", run.Screen());

        // The phase is already MAIN_MENU when the click command returns, without any RunUntil.
        run.Run("click CloseSubscriptionButton");
        Assert.Equal(GamePhase.MAIN_MENU, run.Phase);
        string screen = run.Screen();
        Assert.Contains("views: MainMenuView, CurrencyView, SettingsView", screen);
        // With no diamondRushProgress saved the play button reads PLAY; the bonus-round fact below
        // saves a progress of 3 and gets DIAMOND RUSH instead.
        Assert.Contains("DiamondRushText: PLAY", screen);
    }

    [Fact]
    public void AStreakOfFiveRoundsWinsTheMatch()
    {
        using var run = new GameRun();
        run.Kickoff();
        PlayerManager players = GameRun.Get<PlayerManager>();
        // Twelve players over both teams, and the user is the only one checked for the Human type;
        // FirstOf picks IA players only.
        Assert.Equal(12, players.GetPlayers().Count);
        Assert.Equal(PlayerType.Human, players.User.PlayerType);
        Assert.NotEqual(players.m_TeamAInfos.ColorID, players.m_TeamBInfos.ColorID);

        float start = players.User.transform.position.z;
        // A touch at 540,600 dragged up to 900 and held for a second steers the user forward; a z
        // gain above 20 shows the drag moves toward +z, the side Team A attacks in
        // GameRun.Touchdown.
        run.Run("touch 540 600", "move 540 900", "wait 1", "release");
        Assert.True(players.User.transform.position.z > start + 20);

        // Real play rather than Touchdown calls: losses lower the step, so up to 40 rounds are
        // allowed, each given 600 seconds, which RunUntil turns into 36000 frames at 60 per
        // second.
        for (int round = 0; round < 40 && run.Phase != GamePhase.SUCCESS; round++)
        {
            // The opponent gets harder after each won round, so a round can last minutes.
            Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK, 600) || run.Phase == GamePhase.SUCCESS, run.Screen());
            // A break follows every round that does not end the match; the fifth win goes straight
            // to SUCCESS, so the loop condition ends it.
            if (run.Phase == GamePhase.GAME_MODE_BREAK)
            {
                Assert.Contains("StreakResult", run.Screen());
                run.Run("click SkipButton");
                Assert.Equal(GamePhase.KICKOFF, run.Phase);
                // The kickoff screen names the next round, one above the step: after two wins
                // GetCurrentStep() is 2 and the screen must read "Step: Match 3".
                Assert.Contains("Step: Match " + (((TouchdownStreakMode)GameRun.Get<GameModeManager>().GameMode).GetCurrentStep() + 1), run.Screen());
            }
        }
        Assert.Equal(GamePhase.SUCCESS, run.Phase);
        // Five is the step at which the streak mode reports the match won.
        Assert.Equal(5, ((TouchdownStreakMode)GameRun.Get<GameModeManager>().GameMode).GetCurrentStep());
    }

    [Fact]
    public void AFullGaugeReleasedTriplesTheSpeed()
    {
        using var run = new GameRun();
        run.Kickoff();
        PhysicBody body = GameRun.Get<PlayerManager>().User.m_MoveSystem.m_PhysicBody;
        // Image clamps fillAmount to 0..1, so 1 means a full gauge and 0 an empty one.
        Image gauge = GameRun.Find("DashJauge").GetComponent<Image>();

        // Holding the drag for one second fills the gauge; ADashNeedsAFullGauge shows that 0.3
        // seconds is not enough.
        run.Run("touch 540 600", "move 540 900", "wait 1");
        Assert.Equal(1f, gauge.fillAmount);
        float speed = body.Speed;
        run.Run("release");
        float dash = body.Speed;
        // The message prints both speeds if the release gives less than 2.5 times the held speed,
        // e.g. 20 before needs more than 50 after.
        Assert.True(dash > 2.5f * speed, $"{speed} -> {dash}");
        Assert.Equal(0f, gauge.fillAmount);
        // A second tap with the gauge empty must not dash again: the speed has to stay under 1.5
        // times the dash speed.
        run.Run("touch 540 600", "release");
        Assert.True(body.Speed < 1.5f * dash, $"{dash} -> {body.Speed}");
    }

    [Fact]
    public void TheBreakVideoUndoesALostRound()
    {
        // A saved currency of 100 is enough for the 50-coin skip, which is why the break view
        // shows "OR 50" next to the video button.
        using var run = new GameRun(_PrefsFile: GameRun.NewPrefsFile("{\"int\":{\"currency\":100}}"));
        run.Kickoff();
        var mode = (TouchdownStreakMode)GameRun.Get<GameModeManager>().GameMode;
        // The user wins the first round (step 1), then the opponent scores, which takes the step
        // back to 0.
        run.Touchdown(GameRun.Get<PlayerManager>().User);
        Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK));
        run.Run("click SkipButton");
        run.Touchdown(run.FirstOf(Team.B));
        Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK));
        // A short wait lets the break view fill its texts before Screen() reads them.
        run.Run("wait 0.1");
        Assert.Equal(0, mode.GetCurrentStep());
        string screen = run.Screen();
        Assert.Contains("StreakResult: DEFEAT", screen);
        Assert.Contains("SkipVideoText: OR 50", screen);

        // The rewarded video undoes the lost round: the step goes from 0 back to 1 and the match
        // resumes at KICKOFF at once.
        run.Run("click StreakRVButton");
        Assert.Contains("[Ads] Rewarded video", run.Output.ToString());
        Assert.Equal(1, mode.GetCurrentStep());
        Assert.Equal(GamePhase.KICKOFF, run.Phase);
    }

    [Fact]
    public void TimedMatchGoesToGoldenGoalOnADrawAndToExtraTimeOnADefeat()
    {
        // This cohort selects TimeBreakMode; the countdown starting with "1:" shows a clock of at
        // least one minute.
        using var run = new GameRun("With_AB_Tournament60s");
        run.Kickoff();
        Assert.IsType<TimeBreakMode>(GameRun.Get<GameModeManager>().GameMode);
        Assert.StartsWith("1:", GameRun.Find("CountDown").GetComponent<TMPro.TMP_Text>().text);
        // One touchdown for each team makes a 1-1 draw; each touchdown returns to KICKOFF within
        // five seconds.
        run.Touchdown(run.FirstOf(Team.A));
        Assert.True(run.RunUntil(GamePhase.KICKOFF, 5));
        run.Touchdown(run.FirstOf(Team.B));
        Assert.True(run.RunUntil(GamePhase.KICKOFF, 5));
        // With the ball inactive nobody can score, so the clock runs out; 70 seconds covers the
        // 60-second match plus the draw handling.
        GameRun.Get<Ball>().gameObject.SetActive(false);
        Assert.True(run.RunUntil(GamePhase.OVERTIME, 70));
        Assert.True(run.RunUntil(GamePhase.KICKOFF, 5));
        run.Run("wait 2");
        // After a draw the match goes through OVERTIME to a new kickoff, and two seconds later the
        // countdown shows a "+" prefix instead of the minute format.
        Assert.StartsWith("+", GameRun.Find("CountDown").GetComponent<TMPro.TMP_Text>().text);

        GameRun.Get<Ball>().gameObject.SetActive(true);
        run.Touchdown(run.FirstOf(Team.B));
        // A Team B touchdown in overtime loses the match for the user, which leads to EXTRATIME
        // rather than FAILURE.
        Assert.True(run.RunUntil(GamePhase.EXTRATIME, 10));
        // The active objects' names are joined into one string so a failure shows which buttons
        // were visible.
        Assert.Contains("ExtraTimeRVButton", string.Join(",", Host.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.name)));
        run.Run("click ExtraTimeRVButton");
        Assert.Equal(GamePhase.KICKOFF, run.Phase);
        // The extra-time video restarts play at KICKOFF with the clock reading exactly 0:31.
        Assert.Equal("0:31", GameRun.Find("CountDown").GetComponent<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void AfterThreeWonMatchesTheBonusRoundPaysItsTackles()
    {
        // A saved diamondRushProgress of 3 turns the next Play into the bonus round, which passes
        // through INTRO before KICKOFF.
        using var run = new GameRun(_PrefsFile: GameRun.NewPrefsFile("{\"int\":{\"diamondRushProgress\":3}}"));
        run.Run("click CloseSubscriptionButton");
        Assert.Contains("DiamondRushText: DIAMOND RUSH", run.Screen());
        run.Run("click PlayButton");
        Assert.Equal(GamePhase.INTRO, run.Phase);
        Assert.True(run.RunUntil(GamePhase.KICKOFF, 5));
        Assert.IsType<BonusModeTackle>(GameRun.Get<GameModeManager>().GameMode);
        // In the bonus round the user plays alone against twelve opponents.
        Assert.Single(GameRun.Get<PlayerManager>().GetPlayersFrom(Team.A));
        Assert.Equal(12, GameRun.Get<PlayerManager>().GetPlayersFrom(Team.B).Count);

        // The drag is never released, so the user keeps running and tackling until the mode
        // reports SUCCESS.
        run.Run("touch 540 600", "move 540 1200");
        Assert.True(run.RunUntil(GamePhase.SUCCESS, 45));
        int tackles = GameRun.Get<GameModeManager>().GameMode.GetRewardCurrency();
        Assert.True(tackles > 0);
        // The currency gained is the tackle count plus 10 coins for each rank reached; from rank
        // 0, reaching rank 1 adds 10, so 4 tackles would give 14.
        Assert.Equal(tackles, GameRun.Get<UserInfo>().Currency - 10 * GameRun.Get<RankingManager>().CurrentRank().Rank);
        // Winning the bonus round resets the progression to 0 and counts as a match victory in
        // GameTracker.
        Assert.Equal(0, GameRun.Get<DiamondRushManager>().DiamondRushProgression);
        Assert.Equal(1, GameRun.Get<GameTracker>().NbMatchVictory);
    }

    [Fact]
    public void TheTutorialStepsComeInOrderThenTheNormalModes()
    {
        // The With_Control_V8 cohort starts the tutorial: the first step has no opponents at all.
        using (var run = new GameRun("With_Control_V8"))
        {
            run.Kickoff();
            Assert.IsType<Tutoriel1Mode>(GameRun.Get<GameModeManager>().GameMode);
            Assert.Empty(GameRun.Get<PlayerManager>().GetPlayersFrom(Team.B));
            run.Run("touch 540 600", "move 540 900");
            Assert.True(run.RunUntil(GamePhase.SUCCESS, 60));
            // Continue plus a short wait brings the menu back, and the next Play starts the second
            // tutorial step.
            run.Run("click SuccessContinueButton", "wait 0.1");
            Assert.Equal(GamePhase.MAIN_MENU, run.Phase);
            run.Run("click PlayButton");
            Assert.IsType<Tutoriel2Mode>(GameRun.Get<GameModeManager>().GameMode);
        }
        // With tutorielStepCompleted saved as 3, the streak mode is already chosen at start,
        // before any Play click.
        using (var run = new GameRun("With_Control_V8", GameRun.NewPrefsFile("{\"int\":{\"tutorielStepCompleted\":3}}")))
        {
            Assert.IsType<TouchdownStreakMode>(GameRun.Get<GameModeManager>().GameMode);
        }
    }

    [Fact]
    public void ResultsPayXpAndTheVideoDoublesItThenContinueReloadsTheMenu()
    {
        using var run = new GameRun();
        run.Kickoff();
        run.WinStreak();
        string screen = run.Screen();
        Assert.Contains("views: CurrencyView, SuccessView", screen);
        Assert.Contains("SuccessStatsTouchdowns: 5", screen);
        // Five wins leave the XP bar at 10/15 under the rank name Rookie II.
        Assert.Contains("SuccessXp: 10/15", screen);
        Assert.Contains("SuccessRankName: Rookie II", screen);
        Assert.True(GameRun.Find("CelebrationStage").activeSelf);
        Assert.Equal("victory", GameRun.Find("CelebrationStage").GetComponentInChildren<Animator>().CurrentState);

        // The bonus video gives the XP reward again, and the bar then reads 15/20.
        run.Run("click BonusButton");
        Assert.Contains("SuccessXp: 15/20", run.Screen());
        run.Run("click SuccessContinueButton");
        // Continue shows an interstitial before reloading; the wait lets the menu come back before
        // the phase is read.
        Assert.Contains("[Ads] Interstitial shown", run.Output.ToString());
        run.Run("wait 0.1");
        Assert.Equal(GamePhase.MAIN_MENU, run.Phase);
        Assert.Contains("RankName: Rookie I", run.Screen());
    }
}

public class MetaJobTests
{
    [Fact]
    public void TheShopEquipsBuysAndPreviewsAndTheChoiceIsSaved()
    {
        string prefs = GameRun.NewPrefsFile();
        using (var run = new GameRun(_PrefsFile: prefs) { KeepPrefs = true })
        {
            InventoryManager inventory = GameRun.Get<InventoryManager>();
            // Passing true also finds the puppet while the shop stage is inactive, since the shop
            // has not been opened yet.
            CharacterSkinController puppet = GameRun.Find("ShopStage").GetComponentInChildren<CharacterSkinController>(true);
            run.Run("click CloseSubscriptionButton", "click ShopButton");
            Assert.Equal(GamePhase.SHOP, run.Phase);
            Assert.Contains("ShopView", run.Screen());

            // Item1 is equipped on click, and the puppet shows the very same colour object the
            // inventory returns.
            run.Run("click Item1");
            Assert.Equal(1, inventory.GetEquippedID(ShopView.EShopCategory.COLOR));
            Assert.Same(inventory.GetTeamColor(1), puppet.ColorData);

            run.Run("click Item2");
            // Item2 is locked: its price text shows 0 of 150 coins, yet the puppet still previews
            // it.
            Assert.Contains("UnlockText: Buy for 150 (0/150)", run.Screen());
            Assert.Same(inventory.GetTeamColor(2), puppet.ColorData);
            // The coins video gives 200 coins, so buying Item2 at 150 leaves 50 and equips it.
            run.Run("click CoinsVideoButton", "click Item2");
            Assert.Equal(50, GameRun.Get<UserInfo>().Currency);
            Assert.Equal(2, inventory.GetEquippedID(ShopView.EShopCategory.COLOR));

            run.Run("click PITCHTab");
            // The PITCH tab moves the main camera to this exact position.
            Assert.Equal(new Vector3(0, 209, -603), GameRun.Get<MainCamera>().transform.position);
            run.Run("click BALLTab", "click Item1");
            Assert.True(GameRun.Find("BallSkin1(Clone)").activeSelf);
            run.Run("click BackButton");
            Assert.Equal(GamePhase.MAIN_MENU, run.Phase);
            // After Back the ball shown is BallSkin0 again, not the Item1 skin picked on the ball
            // tab.
            Assert.True(GameRun.Find("BallSkin0(Clone)").activeSelf);
        }
        // The second run reads the same prefs file, so the equipped colour and the 50 coins come
        // back.
        using (var run = new GameRun(_PrefsFile: prefs))
        {
            Assert.Equal(2, GameRun.Get<InventoryManager>().GetEquippedID(ShopView.EShopCategory.COLOR));
            Assert.Equal(50, GameRun.Get<UserInfo>().Currency);
        }
    }

    [Fact]
    public void ChallengesUnlockTheirItems()
    {
        // LastLogin is saved as yesterday in the same "D" date format, and skinRobot_p is saved
        // under both the int and the float keys.
        string yesterday = System.DateTime.Now.AddDays(-1).ToString("D");
        using var run = new GameRun(_PrefsFile: GameRun.NewPrefsFile("{\"int\":{\"skinRobot_p\":1},\"float\":{\"skinRobot_p\":1},\"string\":{\"LastLogin\":\"" + yesterday + "\"}}"));
        InventoryManager inventory = GameRun.Get<InventoryManager>();
        // A short wait lets the start-up handling of these saved values run before the unlocks are
        // read.
        run.Run("wait 0.1");
        Assert.True(inventory.GetPlayerSkin(2).Unlocked);
        Assert.False(inventory.GetTeamColor(4).Unlocked);

        run.Kickoff();
        run.WinStreak();
        // The five-win streak unlocks team colours 4 and 5 and player skin 1.
        Assert.True(inventory.GetTeamColor(4).Unlocked);
        Assert.True(inventory.GetTeamColor(5).Unlocked);
        Assert.True(inventory.GetPlayerSkin(1).Unlocked);

        Assert.False(inventory.GetPlayerSkin(3).Unlocked);
        // Player skin 3 stays locked until the BecomeChampion option is run.
        run.Run("option BecomeChampion");
        Assert.True(inventory.GetPlayerSkin(3).Unlocked);
    }

    [Fact]
    public void PurchasesAreAnsweredUnpaid()
    {
        using var run = new GameRun();
        run.Run("click CloseSubscriptionButton", "click IAPButton");
        Assert.Contains("IAPView", run.Screen());
        run.Run("click CoinPack1");
        // A pack purchase ends with a failure reward popup and no coins added.
        Assert.Contains("RewardTitle: PURCHASE FAILED", run.Screen());
        Assert.Equal(0, GameRun.Get<UserInfo>().Currency);
        // Each remaining purchase button logs its product name, restore logs that there is nothing
        // to restore, and premium stays off.
        run.Run("click RewardOkButton", "click SubscriptionButton", "click WeeklyButton", "click SettingsButton", "click NoAdsButton", "click RestoreButton");
        string output = run.Output.ToString();
        Assert.Contains("membershipweekly", output);
        Assert.Contains("noads", output);
        Assert.Contains("nothing to restore", output);
        Assert.False(DalmevanSauce.IsPremium());
    }

    [Fact]
    public void TheShopVideoGivesCoinsAndFiftyCoinsSkipAVideo()
    {
        using var run = new GameRun();
        run.Run("click CloseSubscriptionButton", "click ShopButton", "click CoinsVideoButton", "click BackButton");
        // The shop's coins video gives 200 coins, starting from 0.
        Assert.Equal(200, GameRun.Get<UserInfo>().Currency);

        run.Run("click PlayButton");
        var mode = (TouchdownStreakMode)GameRun.Get<GameModeManager>().GameMode;
        run.Touchdown(GameRun.Get<PlayerManager>().User);
        Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK));
        run.Run("click SkipButton");
        run.Touchdown(run.FirstOf(Team.B));
        Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK));
        run.Run("wait 0.1");
        Assert.Contains("SkipVideoText: OR 50", run.Screen());
        // Paying 50 coins takes 200 down to 150 and undoes the loss, putting the step back to 1.
        run.Run("click SkipVideoButton");
        Assert.Equal(150, GameRun.Get<UserInfo>().Currency);
        Assert.Equal(1, mode.GetCurrentStep());
        run.Touchdown(GameRun.Get<PlayerManager>().User);
        Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK));
        run.Run("wait 2");
        // After the next win the shown currency is still 150, and no error was logged on the way.
        Assert.Contains("CurrencyText: 150", run.Screen());
        Assert.DoesNotContain("[Error]", run.Output.ToString());
    }

    [Fact]
    public void SettingsOpenCloseAndKeepTheVibration()
    {
        string prefs = GameRun.NewPrefsFile();
        using (var run = new GameRun(_PrefsFile: prefs) { KeepPrefs = true })
        {
            run.Run("click CloseSubscriptionButton", "click SettingsButton");
            // The GDPR button shows while the settings panel is open; a second SettingsButton
            // click closes the panel and hides it.
            Assert.True(GameRun.Find("GdprButton").activeInHierarchy);
            run.Run("click VibrationButton", "click GdprButton");
            Assert.Contains("GDPR", run.Output.ToString());
            Assert.False(GameRun.Get<UserInfo>().IsVibration);
            run.Run("click SettingsButton");
            Assert.False(GameRun.Find("GdprButton").activeInHierarchy);
        }
        using (var run = new GameRun(_PrefsFile: prefs))
        {
            // Vibration stays off in the second run because it was saved; turning it back on logs
            // a device vibration.
            Assert.False(GameRun.Get<UserInfo>().IsVibration);
            run.Run("click CloseSubscriptionButton", "click SettingsButton", "click VibrationButton");
            Assert.Contains("[Device] Vibrate", run.Output.ToString());
            Assert.True(GameRun.Get<UserInfo>().IsVibration);
        }
    }

    [Fact]
    public void StatsAreSavedShownAndSentToAnalytics()
    {
        string prefs = GameRun.NewPrefsFile();
        using (var run = new GameRun("With_AB_SpeedUpOnGround", prefs) { KeepPrefs = true })
        {
            run.Kickoff();
            run.WinStreak();
            Assert.Contains("SuccessStatsTouchdowns: 5", run.Screen());
            string output = run.Output.ToString();
            // The cohort name and the match events are printed to the log with this prefix.
            Assert.Contains("[GameAnalytics] abTest:With_AB_SpeedUpOnGround", output);
            Assert.Contains("[GameAnalytics] game:playerSkin 0", output);
            Assert.Contains("[GameAnalytics] touchdownstreak:4:victory", output);
            Assert.Contains("[GameAnalytics] player:touchdowns 5", output);
            Assert.Contains("[GameAnalytics] match:MatchWon", output);
        }
        // The second run reads the counters saved by the first: one match played and won, five
        // touchdowns and five rounds won.
        using (var run = new GameRun(_PrefsFile: prefs))
        {
            GameTracker tracker = GameRun.Get<GameTracker>();
            Assert.Equal(1, tracker.NbMatchPlayed);
            Assert.Equal(1, tracker.NbMatchVictory);
            Assert.Equal(5, tracker.NbTouchdowns);
            Assert.Equal(5, tracker.NbRoundVictory);
        }
    }

    [Fact]
    public void EachMatchGivesXpAndOpponentsHaveRanks()
    {
        using var run = new GameRun();
        RankingManager ranking = GameRun.Get<RankingManager>();
        run.Kickoff();
        TeamInfos teamB = GameRun.Get<PlayerManager>().m_TeamBInfos;
        // A new user at rank 0 meets an opponent ranked 0 or 1, whose icon comes from
        // DefineRankSprite for that rank.
        Assert.InRange(teamB.Rank, 0, 1);
        Assert.Same(ranking.DefineRankSprite(teamB.Rank), teamB.RankIcon);
        run.WinStreak();
        RankingInfo rank = ranking.CurrentRank();
        Assert.Equal(1, rank.Rank);
        // One won match reaches rank 1, which pays 10 coins.
        Assert.Equal(10, GameRun.Get<UserInfo>().Currency);
        Assert.Equal(rank.RankColor, GameRun.Find("SuccessRankBanner").GetComponent<Image>().color);
        Assert.Same(rank.SpriteRank, GameRun.Find("SuccessRankIcon").GetComponent<Image>().sprite);
        // The results view shows the rank's colour, sprite and progress; Slider clamps to 0..1, so
        // Progress has to be in that range to compare equal.
        Assert.Equal(rank.Progress, GameRun.Find("SuccessRankProgress").GetComponent<Slider>().value);
    }

    [Fact]
    public void DebugOptionsChangeTheGame()
    {
        using var run = new GameRun();
        run.Kickoff();
        // CharacterSize 3 must give the user a scale of 1.3, compared to three decimals.
        run.Run("option CharacterSize 3", "option Camera 2", "option BecomeChampion");
        Assert.Equal(1.3f, GameRun.Get<PlayerManager>().User.transform.localScale.x, 3);
        Assert.Equal(2, GameRun.Get<MainCamera>().CameraIndex);
        // Camera 9 leaves the camera index at 3 rather than 9, and an unknown option only logs a
        // message.
        run.Run("option Camera 9", "option Nope");
        Assert.Equal(3, GameRun.Get<MainCamera>().CameraIndex);
        Assert.Contains("unknown option Nope", run.Output.ToString());
        // BecomeChampion reaches the last rank in m_RankData, and ResetXp takes the rank back to
        // 0.
        Assert.Equal(GameRun.Get<RankingManager>().m_RankData.m_Ranks.Length - 1, GameRun.Get<RankingManager>().CurrentRank().Rank);
        run.Run("option ResetXp");
        Assert.Equal(0, GameRun.Get<RankingManager>().CurrentRank().Rank);
        // With AutoRun on, the desired speed stays above 0 even after the release.
        run.Run("option AutoRun true", "touch 540 600", "move 540 900", "wait 0.5", "release", "wait 0.5");
        Assert.True(GameRun.Get<PlayerManager>().User.m_MoveSystem.m_PhysicBody.DesiredSpeed > 0);
        // SetWinStreak changes the saved cohort to the name checked below, and Restart goes back
        // to the menu.
        run.Run("option AutoRun false", "option SetWinStreak", "option Restart", "wait 0.1");
        Assert.Equal("With_AB13_WinStreak5", DalmevanSauce.GetPlayerCohort());
        Assert.Equal(GamePhase.MAIN_MENU, run.Phase);
    }

    [Fact]
    public void WithoutGoldenGoalADrawEndsTheTimedMatch()
    {
        using var run = new GameRun("With_AB_Tournament60s");
        run.Kickoff();
        // The option name is used as it stands; with golden goal off, a scoreless draw at the end
        // of the clock gives FAILURE and no golden-goal event.
        run.Run("option GoaldenGoal false");
        GameRun.Get<Ball>().gameObject.SetActive(false);
        Assert.True(run.RunUntil(GamePhase.FAILURE, 70));
        Assert.DoesNotContain("game:goldenGoal", run.Output.ToString());
    }

    [Fact]
    public void CohortVariants()
    {
        using (var run = new GameRun("With_AB_SpeedUpOnGround"))
        {
            // This cohort places four SpeedUp clones, and regenerating the level still leaves
            // four, so the old ones are removed.
            Assert.Equal(4, Host.SceneObjects.Count(g => g.name == "SpeedUp(Clone)"));
            GameRun.Find("PitchLevelDesign").GetComponent<PitchLevelDesign>().GenerateLevel();
            Host.Frame();
            Assert.Equal(4, Host.SceneObjects.Count(g => g.name == "SpeedUp(Clone)"));
        }
        using (var run = new GameRun("With_NoAdsFirstGames"))
            Assert.Contains("600", run.Output.ToString());
        using (var run = new GameRun("With_AB_DiamondRushBtnReskin"))
            Assert.Equal(3, GameRun.Find("CupsReskin").transform.childCount);
        using (var run = new GameRun("With_AB_RandomBallAndPitch"))
        {
            run.Run("click CloseSubscriptionButton", "click ShopButton", "click BALLTab");
            // The random ball item is shown and Item1 hidden; after picking it, Play reaches
            // KICKOFF straight away.
            Assert.True(GameRun.Find("Item0Random").activeInHierarchy);
            Assert.False(GameRun.Find("Item1").activeSelf);
            run.Run("click Item0", "click BackButton", "click PlayButton");
            Assert.Equal(GamePhase.KICKOFF, run.Phase);
        }
        using (var run = new GameRun("With_AB_AllySpawnCloser"))
        {
            run.Kickoff();
            Player ally = run.FirstOf(Team.A);
            // In this cohort a ragdolled ally is put back at z = -100, compared to whole units.
            ally.State = MoveState.Ragdoll;
            Assert.Equal(-100, ally.transform.position.z, 0);
        }
        using (var run = new GameRun("With_AB_CollisionForgiving"))
        {
            run.Kickoff();
            GameRun.Get<Ball>().Holder = GameRun.Get<PlayerManager>().User;
            // Holding the ball gives the user a collider radius of 2 in this cohort.
            Assert.Equal(2f, GameRun.Get<PlayerManager>().User.m_MoveSystem.m_PhysicBody.ColliderRadius);
        }
        using (var run = new GameRun("With_AB_DalmevanVideo"))
        {
            run.Kickoff();
            run.Touchdown(GameRun.Get<PlayerManager>().User);
            Assert.True(run.RunUntil(GamePhase.GAME_MODE_BREAK));
            // The video frame is moved during the break and hidden once Skip is clicked.
            Assert.Contains("[Video] Frame moved", run.Output.ToString());
            run.Run("click SkipButton");
            Assert.Contains("[Video] Video hidden", run.Output.ToString());
        }
    }

    [Fact]
    public void TheRightArrowCyclesTheLevelScreens()
    {
        using var run = new GameRun();
        // Each RightArrow press shows the next level screen, from ProgressionView to SuccessView,
        // and two more presses reach SuccessStarsView with all three stars active.
        run.Run("click CloseSubscriptionButton", "key RightArrow");
        Assert.Contains("ProgressionView", run.Screen());
        run.Run("key RightArrow");
        Assert.Contains("SuccessView", run.Screen());
        run.Run("key RightArrow", "key RightArrow");
        Assert.Contains("SuccessStarsView", run.Screen());
        Assert.Equal(3, GameRun.Get<SuccessStarsView>().m_Stars.Count(s => s.activeSelf));
    }
}
