// The host's part: builds in code what scene 1 and its prefabs would hold in the Unity editor (blank placeholder art),
// fills the serialized fields the scene would set, loads the data assets that scene fields hold from Resources, and
// wires each button to the handler the scene would call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalmevan.LevelViews;
using Managers;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole playable scene in code, and Program registers Build as Host.SceneBuilder so it
/// runs on every scene load. Prefabs are made first and only once; the manager, world and UI
/// builders then fetch them by name through Host.GetPrefab, so that order must hold. Every object
/// is created by Child, which gives an object a RectTransform under any UI parent. Private
/// references are written by Set through reflection, while public fields are assigned directly.
/// Buttons are named Image objects whose onClick calls a view method, and Commands.Click presses
/// them by that same name.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Number of shop item slots BuildShop creates; each slot's m_ID is its index, so the IDs run
    /// from 0 to 7.
    /// </summary>
    private const int c_ShopItemCount = 8;

    /// <summary>
    /// _Scene is never read, so every scene number gets the same content.
    /// </summary>
    public static void Build(int _Scene)
    {
        // Prefabs stay registered in Host across loads, so a reload reuses them. Player is the
        // last prefab BuildPrefabs creates, so finding it means the earlier prefabs exist too.
        if (Host.GetPrefab("Player") == null)
            BuildPrefabs();

        // Managers come after prefabs because they take the ActionDelay, ShockWave,
        // FxDiamondCollect and Player prefabs by name; BuildWorld needs SpeedUp and BuildUI needs
        // Cup.
        BuildManagers();
        BuildWorld();
        BuildUI();
    }

    // ---- Prefabs ----

    private static void BuildPrefabs()
    {
        // These four are looked up by name later: ActionDelay by ActionDelayManager, ShockWave by
        // FXManager, FxCollision by PlayerFxController, and FxDiamondCollect by GameModeFx. The
        // last three hold no components.
        Host.NewPrefab("ActionDelay").AddComponent<ActionDelay>();
        Host.NewPrefab("ShockWave");
        Host.NewPrefab("FxCollision");
        Host.NewPrefab("FxDiamondCollect");

        GameObject cup = Host.NewPrefab("Cup");
        // The CupImage child gets a RectTransform even though the prefab root has none, because
        // Image is a Graphic and Child checks for that.
        Set(cup.AddComponent<Cup>(), "m_CupImg", Child<Image>(cup, "CupImage"));

        GameObject speedUp = Host.NewPrefab("SpeedUp");
        // The trigger box is 30 wide, 10 high and 30 deep around the SpeedUp's origin.
        speedUp.AddComponent<BoxCollider>().isTrigger = true;
        speedUp.GetComponent<BoxCollider>().size = new Vector3(30, 10, 30);
        Set(speedUp.AddComponent<SpeedUp>(), "m_FeedBackActiveSpeedUp", Child<ParticleSystem>(speedUp, "Feedback"));

        // Each BallSkin sits on the prefab root itself (BallSkin0 to BallSkin2), with a
        // TrailRenderer on a child named Trail.
        for (int i = 0; i < 3; i++)
            Child<TrailRenderer>(Host.NewPrefab("BallSkin" + i).AddComponent<BallSkin>().gameObject, "Trail");
        for (int i = 0; i < 2; i++)
            Host.NewPrefab("Pitch" + i).AddComponent<Pitch>();

        // One material is copied from the blue team colour asset, and all four skins' Mesh
        // renderers share that single copy.
        Material material = new Material(Resources.Load<TeamColorData>("Customization/Colors/0_Blue").m_TeamMat);
        for (int i = 0; i < 4; i++)
        {
            GameObject skin = Host.NewPrefab("Skin" + i);
            Child<SkinnedMeshRenderer>(skin, "Mesh").materials = new[] { material };
            Child<Animator>(skin, "Armature");
            Child<BoxCollider>(skin, "Body").enabled = false;
            Child<Rigidbody>(skin, "Hips").isKinematic = true;
            // CharacterSkin goes on last, after the Mesh, Armature, Body and Hips children already
            // exist under the skin.
            skin.AddComponent<CharacterSkin>();
        }

        GameObject ragdoll = Host.NewPrefab("Ragdoll");
        Child<Rigidbody>(ragdoll, "Hips");
        // The ragdoll's skin controller is given the RagDoll skin type. The in-game controller
        // under Player gets InGame further down.
        Set(ragdoll.AddComponent<CharacterSkinController>(), "m_SkinType", CharacterSkinType.RagDoll);
        ragdoll.AddComponent<RagDoll>();

        // Player is built after Ragdoll and FxCollision because its MoveSystem and
        // PlayerFxController take those prefabs as references.
        GameObject player = Host.NewPrefab("Player");
        Transform arrow = Child<Transform>(player, "DirectionArrow");
        Image dashJauge = Child<Image>(player, "DashJauge");
        // The Animator that m_DashJaugeAnimator receives lives on the same object as the DashJauge
        // image.
        Animator dashAnimator = dashJauge.gameObject.AddComponent<Animator>();
        GameObject skinHolder = Child<Transform>(player, "Skin").gameObject;
        GameObject label = Child<Transform>(player, "Label").gameObject;
        Child<TextMeshPro>(label, "Name");
        Child<SpriteMask>(label, "Mask");
        player.AddComponent<SphereCollider>().radius = 5;
        player.AddComponent<Player>();
        player.AddComponent<PhysicBody>();
        // The detection distance comes from the shared behaviour constants, not from a literal.
        Set(player.AddComponent<DodgeDetector>(), "m_DetectionDistance", Constants.BehaviourState.DodgeNearestToSelf.c_DetectionDistance);
        player.AddComponent<AnimatorController>();
        var fx = player.AddComponent<PlayerFxController>();
        Set(fx, "m_DirectionArrow", arrow);
        Set(fx, "m_DashJauge", dashJauge);
        Set(fx, "m_DashJaugeAnimator", dashAnimator);
        Set(fx, "m_FxRunning", Child<ParticleSystem>(player, "FxRunning"));
        Set(fx, "m_FxSprinting", Child<ParticleSystem>(player, "FxSprinting"));
        Set(fx, "m_FxOverSpeed", Child<ParticleSystem>(player, "FxOverSpeed"));
        Set(fx, "m_FxBoosting", Child<ParticleSystem>(player, "FxBoosting"));
        // This is the prefab itself, not a child of Player, unlike the four particle systems set
        // above.
        Set(fx, "m_FxCollision", Host.GetPrefab("FxCollision"));
        Set(player.AddComponent<MoveSystem>(), "m_RagdollPrefab", ragdoll);
        player.AddComponent<StatsRecorder>();
        // The controller sits on the Skin child but is linked back to the PhysicBody on the prefab
        // root.
        var skinController = skinHolder.AddComponent<CharacterSkinController>();
        Set(skinController, "m_SkinType", CharacterSkinType.InGame);
        Set(skinController, "m_PhysicBody", player.GetComponent<PhysicBody>());
        label.AddComponent<PlayerLabel>();
    }

    // ---- Managers ----

    private static void BuildManagers()
    {
        // A single Managers root holds the managers. Manager<T> names each child after its type,
        // for example FSMManager.
        GameObject managers = new GameObject("Managers");
        Manager<FSMManager>(managers);
        Set(Manager<GameManager>(managers), "m_ExtraTimeDuration", 30);
        Manager<GameModeManager>(managers);
        Manager<TutorielManager>(managers);
        Manager<TournamentManager>(managers);
        Manager<DiamondRushManager>(managers);
        Set(Manager<ActionDelayManager>(managers), "m_ActionDelayPrefab", Host.GetPrefab("ActionDelay"));
        Manager<AdsManager>(managers);
        // IAPManager sits outside the Managers root. It is only added when FindObjectOfType finds
        // none, inactive ones included, so a reload that still has one does not create a second.
        if (UnityEngine.Object.FindObjectOfType<IAPManager>(true) == null)
            new GameObject("IAPManager").AddComponent<IAPManager>();
        Manager<SubManager>(managers);
        Manager<TrackingManager>(managers);
        // m_RankData and the other public fields are assigned directly; the private serialized
        // ones go through Set.
        Manager<RankingManager>(managers).m_RankData = Resources.Load<RankData>("Ranks/RankData");
        Manager<InventoryManager>(managers);
        Manager<UserInfo>(managers);
        Set(Manager<UserSkillTracker>(managers), "m_NbSkillMax", 5);
        Manager<GameTracker>(managers);
        Manager<GATracker>(managers);
        Manager<PoolManager>(managers);
        Manager<MapManager>(managers);
        Set(Manager<FXManager>(managers), "m_FxShockWavePrefab", Host.GetPrefab("ShockWave"));
        Manager<GameModeFx>(managers).m_FxDiamondCollect = Host.GetPrefab("FxDiamondCollect");
        // The two user PlayerData assets are passed as an array in this order: standard first,
        // then the no-ball-holder-slowdown variant.
        Set(Manager<PlayerCaracManager>(managers), "m_UserCaracs", new[] { Resources.Load<PlayerData>("Players/UserStandard"), Resources.Load<PlayerData>("Players/UserNoBallHolderSlowDown") });
        Manager<PitchManager>(managers);
        Manager<Player_Views>(managers);

        // TeamRandomizer and TeamGenerator share one child named TeamGenerator under Managers.
        GameObject teams = Child<Transform>(managers, "TeamGenerator").gameObject;
        TeamRandomizer randomizer = teams.AddComponent<TeamRandomizer>();
        Set(randomizer, "m_UserCaracs", Resources.Load<CharacterData>("Characters/User"));
        Set(randomizer, "m_RandomTeamA", Resources.Load<RandomTeam>("RandomTeams/TeamA"));
        Set(randomizer, "m_RandomTeamB", Resources.Load<RandomTeam>("RandomTeams/TeamB"));
        TeamGenerator generator = teams.AddComponent<TeamGenerator>();
        // LoadAll fills each opponent list with every TeamData found under that Resources folder.
        Set(generator, "m_OpponentTeamsV1Easy", Resources.LoadAll<TeamData>("Teams/V1Easy"));
        Set(generator, "m_OpponentTeamsV1Medium", Resources.LoadAll<TeamData>("Teams/V1Medium"));
        generator.m_OpponentTeamsV2Medium = Resources.LoadAll<TeamData>("Teams/V2Medium");
        Set(generator, "m_BonusModes", Resources.LoadAll<TeamData>("Teams/Bonus"));

        // PlayerManager is built after the generator so it can be handed the generator and the
        // Player prefab together.
        PlayerManager playerManager = Manager<PlayerManager>(managers);
        Set(playerManager, "m_PlayerPrefab", Host.GetPrefab("Player"));
        Set(playerManager, "m_TeamGenerator", generator);

        CelebrationManager celebrations = Manager<CelebrationManager>(managers);
        // The stages hold 5, 1 and 2 puppets. The shop stage's puppet uses the Shop skin type,
        // while the celebration and intro stages both use Celebration.
        Set(celebrations, "m_CelebrationStage", Stage("CelebrationStage", 5, CharacterSkinType.Celebration));
        Set(celebrations, "m_ShopStage", Stage("ShopStage", 1, CharacterSkinType.Shop));
        Set(celebrations, "m_IntroStage", Stage("IntroStage", 2, CharacterSkinType.Celebration));
        Set(celebrations, "m_DefeatDances", Resources.LoadAll<CelebrationData>("DefeatDances"));
    }

    /// <summary>
    /// The child's name is the type's plain name, so Manager&lt;CameraShake&gt; under MainCamera
    /// creates a child called CameraShake.
    /// </summary>
    private static T Manager<T>(GameObject _Parent) where T : Component => Child<T>(_Parent, typeof(T).Name);

    /// <summary>
    /// Creates a root-level stage with puppets Puppet0 to Puppet(N-1). Each puppet is given the
    /// classic skin data, the blue colour data and its own instance of the Skin0 prefab.
    /// </summary>
    private static PuppetStage Stage(string _Name, int _NbPuppets, CharacterSkinType _SkinType)
    {
        PuppetStage stage = new GameObject(_Name).AddComponent<PuppetStage>();
        for (int i = 0; i < _NbPuppets; i++)
        {
            CharacterSkinController puppet = Child<CharacterSkinController>(stage.gameObject, "Puppet" + i);
            Set(puppet, "m_SkinType", _SkinType);
            Set(puppet, "m_SkinData", Resources.Load<PlayerSkinData>("Customization/Players/0_Classic"));
            Set(puppet, "m_ColorData", Resources.Load<TeamColorData>("Customization/Colors/0_Blue"));
            // Instantiate places the Skin0 copy under the puppet's transform, and its
            // CharacterSkin fills the public m_CharacterSkin field.
            puppet.m_CharacterSkin = UnityEngine.Object.Instantiate(Host.GetPrefab("Skin0"), puppet.transform).GetComponent<CharacterSkin>();
        }
        return stage;
    }

    // ---- World: ball, camera, pitch ----

    private static void BuildWorld()
    {
        // The Ball component sits on the root object and its visual on a child, both at the scene
        // root.
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Ball>();
        Child<BallVisual>(ball, "BallVisual");

        // The Camera sits on a child while MainCamera goes on the holder, which also carries the
        // FxRankUp particle controller and CameraShake.
        GameObject holder = new GameObject("MainCamera");
        Child<Camera>(holder, "Camera");
        Child<ParticleSystem>(Child<ParticuleSystemController>(holder, "FxRankUp").gameObject, "Particles");
        MainCamera mainCamera = holder.AddComponent<MainCamera>();
        mainCamera.m_TouchdownRotationSpeed = 20;
        // m_CameraSettings receives every CameraData asset in the Cameras folder.
        Set(mainCamera, "m_CameraSettings", Resources.LoadAll<CameraData>("Cameras"));
        Manager<CameraShake>(holder);

        // The limits share one kinematic Rigidbody. The five walls are triggers, but Floor keeps a
        // solid BoxCollider.
        GameObject limits = new GameObject("PitchLimit");
        limits.AddComponent<Rigidbody>().isKinematic = true;
        foreach (string wall in new[] { "Right", "Left", "Front", "Back", "Top" })
            Child<BoxCollider>(limits, wall).isTrigger = true;
        Child<BoxCollider>(limits, "Floor");
        limits.AddComponent<PitchLimit>();
        // PitchLevelDesign takes the SpeedUp prefab built in BuildPrefabs.
        Set(new GameObject("PitchLevelDesign").AddComponent<PitchLevelDesign>(), "m_SpeedUpPrefab", Host.GetPrefab("SpeedUp"));
    }

    // ---- UI ----

    private static void BuildUI()
    {
        // The canvas root is given a RectTransform, so Child puts one on every object built
        // beneath it, Graphic or not.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        Ui(canvas, "BannerBackground").AddComponent<BannerBackground>();

        // Each builder hangs its own view directly under the canvas.
        BuildMainMenu(canvas);
        BuildCurrency(canvas);
        BuildSettings(canvas);
        BuildPurchaseViews(canvas);
        BuildProgression(canvas);
        BuildGameModeView(canvas);
        BuildResults(canvas);
        BuildShop(canvas);
    }

    private static void BuildMainMenu(GameObject _Canvas)
    {
        MainMenuView view = Ui(_Canvas, "MainMenuView").AddComponent<MainMenuView>();
        // The play button also carries an Animator and PlayButtonSpecial, which switches between
        // its two sub-buttons.
        Button play = Button(view.gameObject, "PlayButton", view.OnPlayButton);
        play.gameObject.AddComponent<Animator>();
        GameObject diamondRush = Ui(play.gameObject, "DiamondRushButton");
        GameObject standard = Ui(play.gameObject, "StandardButton");
        PlayButtonSpecial special = play.gameObject.AddComponent<PlayButtonSpecial>();
        Set(special, "m_DiamondRushBtnText", Label(diamondRush, "DiamondRushText"));
        Set(special, "m_StandardBtnText", Label(standard, "StandardText"));
        Set(special, "m_DiamondRushBtn", diamondRush);
        Set(special, "m_StandardBtn", standard);
        // Two CupProgression objects sit under DiamondRushButton. Each uses its own transform as
        // the container for Cup prefab instances.
        foreach (string name in new[] { "Cups", "CupsReskin" })
        {
            CupProgression cups = Child<CupProgression>(diamondRush, name);
            Set(cups, "m_CupPrefab", Host.GetPrefab("Cup"));
            Set(cups, "m_CupContainer", cups.transform);
        }
        Button(view.gameObject, "ShopButton", view.OnShopButton);
        Child<RankNameDisplayer>(view.gameObject, "RankName");
        Child<RankColorDisplayer>(view.gameObject, "RankColor");
    }

    private static void BuildCurrency(GameObject _Canvas)
    {
        CurrencyView view = Ui(_Canvas, "CurrencyView").AddComponent<CurrencyView>();
        view.gameObject.AddComponent<Animator>();
        view.m_CurrencyText = Child<Text>(view.gameObject, "CurrencyText");
        // m_SubscriptionButton stores the button's GameObject, not the Button component.
        view.m_SubscriptionButton = Button(view.gameObject, "SubscriptionButton", view.ShowSubscriptionPopup).gameObject;
        Button(view.gameObject, "IAPButton", view.OnIAPButton);
    }

    private static void BuildSettings(GameObject _Canvas)
    {
        SettingsView view = Ui(_Canvas, "SettingsView").AddComponent<SettingsView>();
        // m_Size is 100, and the button container below is a bare RectTransform object.
        view.m_Size = 100;
        view.m_ButtonContainer = Ui(view.gameObject, "ButtonContainer").GetComponent<RectTransform>();
        Button(view.gameObject, "SettingsButton", view.OnSettingsButton);
        // The NoAds button is stored twice, as m_NoAdsButton and as the last entry of m_Buttons.
        // The list order is Restore, Vibration, Gdpr, NoAds.
        view.m_NoAdsButton = Button(view.m_ButtonContainer.gameObject, "NoAdsButton", view.OnNoAdsButton).gameObject;
        Button vibration = Button(view.m_ButtonContainer.gameObject, "VibrationButton", view.OnVibrationButton);
        view.m_VibrationImage = vibration.image;
        // Both vibration sprites are empty Sprites that carry only a name.
        view.m_VibrationSprite = Sprite("Vibration");
        view.m_NoVibrationSprite = Sprite("NoVibration");
        view.m_Buttons = new List<GameObject>
        {
            Button(view.m_ButtonContainer.gameObject, "RestoreButton", view.OnRestoreButton).gameObject,
            vibration.gameObject,
            Button(view.m_ButtonContainer.gameObject, "GdprButton", view.OnGdprButton).gameObject,
            view.m_NoAdsButton,
        };
    }

    /// <summary>
    /// The IAP, reward and subscription popups; their product buttons call IAPManager.Purchase with the product id,
    /// as the scene's buttons do.
    /// </summary>
    private static void BuildPurchaseViews(GameObject _Canvas)
    {
        IAPView iap = Ui(_Canvas, "IAPView").AddComponent<IAPView>();
        // The ids are built as a fixed prefix plus a suffix, for example CoinPack3 buys the id
        // ending in diamond3.
        Product(iap.gameObject, "NoAdsProduct", "noads");
        for (int i = 1; i <= 5; i++)
            Product(iap.gameObject, "CoinPack" + i, "diamond" + i);
        Button(iap.gameObject, "CloseIAPButton", iap.OnClose);

        RewardView reward = Ui(_Canvas, "RewardView").AddComponent<RewardView>();
        reward.m_TitleText = Child<Text>(reward.gameObject, "RewardTitle");
        reward.m_DescText = Child<Text>(reward.gameObject, "RewardDescription");
        reward.m_CurrencyImage = Child<Image>(reward.gameObject, "RewardCurrency");
        reward.m_CurrencyGo = reward.m_CurrencyImage.gameObject;
        Button(reward.gameObject, "RewardOkButton", reward.OnContinueButton);

        SubscriptionView subscription = Ui(_Canvas, "SubscriptionView").AddComponent<SubscriptionView>();
        Product(subscription.gameObject, "WeeklyButton", "membershipweekly");
        Product(subscription.gameObject, "MonthlyButton", "membershipmonthly");
        Button(subscription.gameObject, "CloseSubscriptionButton", subscription.OnCloseButton);
    }

    /// <summary>
    /// The lambda reads SingletonMB&lt;IAPManager&gt;.Instance when it is clicked, not while
    /// building, so it finds whichever IAPManager exists at that moment.
    /// </summary>
    private static void Product(GameObject _Parent, string _Name, string _Product)
    {
        Button(_Parent, _Name, () => SingletonMB<IAPManager>.Instance.Purchase("com.samplestudio.ballmayhem." + _Product));
    }

    private static void BuildProgression(GameObject _Canvas)
    {
        ProgressionView view = Ui(_Canvas, "ProgressionView").AddComponent<ProgressionView>();
        view.m_DebugInfoText = Child<Text>(view.gameObject, "DebugInfo");
        view.m_UserLevelText = Child<Text>(view.gameObject, "UserLevel");
        foreach (Team team in new[] { Team.A, Team.B })
        {
            // Concatenating the enum gives names such as ScoreA and ScoreB, and each displayer's
            // m_Team is set to match.
            Set(Child<ScoreDisplayer>(view.gameObject, "Score" + team), "m_Team", team);
            Set(Child<TeamNameDisplayer>(view.gameObject, "TeamName" + team), "m_Team", team);
            Set(Child<TeamColorDisplayer>(view.gameObject, "TeamColor" + team), "m_Team", team);
            Set(Child<RankIconDisplayer>(view.gameObject, "RankIcon" + team), "m_Team", team);
        }
        Child<CountDownDisplayer>(view.gameObject, "CountDown");
        // The objective displayer gets a TextMeshProUGUI child called ObjectiveText.
        Child<TextMeshProUGUI>(Child<GameModeObjectiveDisplayer>(view.gameObject, "Objective").gameObject, "ObjectiveText");
        Child<GameModeObjectiveIconDisplayer>(view.gameObject, "ObjectiveIcon");
        Child<GameModeStepDisplayer>(view.gameObject, "Step");
        Stats(view.gameObject, "MatchStats");
    }

    /// <summary>
    /// Builds a StatsDisplayer with three Text children named after it, for example
    /// MatchStatsTouchdowns, MatchStatsTackles and MatchStatsYards.
    /// </summary>
    private static StatsDisplayer Stats(GameObject _Parent, string _Name)
    {
        StatsDisplayer stats = Child<StatsDisplayer>(_Parent, _Name);
        Set(stats, "m_Touchdowns", Child<Text>(stats.gameObject, _Name + "Touchdowns"));
        Set(stats, "m_Tackles", Child<Text>(stats.gameObject, _Name + "Tackles"));
        Set(stats, "m_Yards", Child<Text>(stats.gameObject, _Name + "Yards"));
        return stats;
    }

    private static void BuildGameModeView(GameObject _Canvas)
    {
        GameModeView view = Ui(_Canvas, "GameModeView").AddComponent<GameModeView>();
        Button(view.gameObject, "SkipButton", view.OnSkip);

        WinStreakSubView streak = Child<WinStreakSubView>(view.gameObject, "WinStreak");
        // The win streak shows five dots, while the best-of series further down shows three.
        streak.m_MatchSeries = Dots(streak.gameObject, "StreakDot", 5);
        streak.m_Cursor = Child<Image>(streak.gameObject, "Cursor");
        streak.m_NbMatch = Label(streak.gameObject, "StreakMatch");
        streak.m_MatchResult = Label(streak.gameObject, "StreakResult");
        streak.m_FailGameObject = Ui(streak.gameObject, "StreakFail");
        streak.m_RVButton = Child<RVButton>(streak.gameObject, "StreakRV");
        streak.m_RVButton.m_Outline = Child<Image>(streak.m_RVButton.gameObject, "Outline");
        // Commands' visibility check reads this CanvasGroup. If its alpha is 0 or it is not
        // interactable, StreakRVButton cannot be clicked.
        streak.m_RVButton.m_CanvasGroup = streak.m_RVButton.gameObject.AddComponent<CanvasGroup>();
        Button(streak.m_RVButton.gameObject, "StreakRVButton", view.OnRVButton);
        // The skip-video button sits under StreakFail, so it is only shown or hidden together with
        // that object.
        SkipRVByCurrencyButton skip = Child<SkipRVByCurrencyButton>(streak.m_FailGameObject, "SkipVideo");
        skip.m_Parent = skip.gameObject;
        skip.m_ABGO = Button(skip.gameObject, "SkipVideoButton", skip.OnClick).gameObject;
        skip.m_Text = Label(skip.m_ABGO, "SkipVideoText");
        // m_PhaseReward is set to FAILURE and m_PhaseReset to GAME_MODE_BREAK.
        skip.m_PhaseReward = GamePhase.FAILURE;
        skip.m_PhaseReset = GamePhase.GAME_MODE_BREAK;

        view.m_TimeBreakSubView = Child<TimeBreakSubView>(view.gameObject, "TimeBreak");
        view.m_TimeBreakSubView.m_TeamAScoreText = Label(view.m_TimeBreakSubView.gameObject, "BreakScoreA");
        view.m_TimeBreakSubView.m_TeamBScoreText = Label(view.m_TimeBreakSubView.gameObject, "BreakScoreB");
        view.m_TimeBreakSubView.m_StepText = Label(view.m_TimeBreakSubView.gameObject, "BreakStep");

        view.m_BestOfSeriesSubView = Child<BestOfSeriesSubView>(view.gameObject, "BestOfSeries");
        view.m_BestOfSeriesSubView.m_MatchSeries = Dots(view.m_BestOfSeriesSubView.gameObject, "SeriesDot", 3);
        view.m_BestOfSeriesSubView.m_NbMatch = Label(view.m_BestOfSeriesSubView.gameObject, "SeriesMatch");
        view.m_BestOfSeriesSubView.m_MatchResult = Label(view.m_BestOfSeriesSubView.gameObject, "SeriesResult");
        view.m_WinStreakSubView = streak;
    }

    /// <summary>
    /// Creates _Count dots of 50 by 50, placed 60 units apart on y; with three dots they sit at 0,
    /// 60 and 120. Child names carry the index, for example SeriesDot1Text and SeriesDot1Cup.
    /// </summary>
    private static List<MatchSerieDot> Dots(GameObject _Parent, string _Name, int _Count)
    {
        var dots = new List<MatchSerieDot>();
        for (int i = 0; i < _Count; i++)
        {
            MatchSerieDot dot = Child<MatchSerieDot>(_Parent, _Name + i);
            dot.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
            dot.transform.localPosition = new Vector3(0, 60 * i, 0);
            // The dot's background Image is added to the dot object itself, which already has a
            // RectTransform because its parent is a UI object.
            dot.m_Background = dot.gameObject.AddComponent<Image>();
            dot.m_CenterText = Label(dot.gameObject, _Name + i + "Text");
            // The sprites and text colours are paired by index: a black dot with white text, and a
            // yellow dot with black text.
            dot.m_BackgroundSprite = new[] { Sprite("DotBlack"), Sprite("DotYellow") };
            dot.m_TextColor = new[] { Color.white, Color.black };
            dot.m_Cup = Ui(dot.gameObject, _Name + i + "Cup");
            dot.m_Validated = Child<Image>(dot.gameObject, _Name + i + "Validated");
            dot.m_Canceled = Child<Image>(dot.gameObject, _Name + i + "Canceled");
            dots.Add(dot);
        }
        return dots;
    }

    private static void BuildResults(GameObject _Canvas)
    {
        SuccessView success = Ui(_Canvas, "SuccessView").AddComponent<SuccessView>();
        // The success content is built directly on SuccessView. The failure content goes under
        // FailureResult, kept apart from ExtraTimeOffer.
        Result(success, success.gameObject, "Success");
        success.m_BonusButton = Button(success.gameObject, "BonusButton", success.OnBonusButton).gameObject;
        Button(success.gameObject, "SuccessContinueButton", success.OnContinueButton);

        FailureView failure = Ui(_Canvas, "FailureView").AddComponent<FailureView>();
        failure.m_ExtraTimeOffer = Ui(failure.gameObject, "ExtraTimeOffer");
        Button(failure.m_ExtraTimeOffer, "ExtraTimeRVButton", failure.OnRVButton);
        Button(failure.m_ExtraTimeOffer, "GiveUpButton", failure.OnGiveUpButton);
        failure.m_Result = Ui(failure.gameObject, "FailureResult");
        Result(failure, failure.m_Result, "Failure");
        Button(failure.m_Result, "FailureContinueButton", failure.OnContinueButton);

        SuccessStarsView stars = Ui(_Canvas, "SuccessStarsView").AddComponent<SuccessStarsView>();
        // The three stars are Image children named Star0 to Star2, and their GameObjects are kept
        // in order.
        stars.m_Stars = Enumerable.Range(0, 3).Select(i => Child<Image>(stars.gameObject, "Star" + i).gameObject).ToArray();
    }

    /// <summary>The results' content: stats, rank progress, the mode's result panel and the reward.</summary>
    private static void Result<T>(ResultView<T> _View, GameObject _Content, string _Name) where T : MonoBehaviour
    {
        // Every name here starts with _Name, so Success gives SuccessStats, SuccessRank,
        // SuccessStatsTouchdowns and so on, and these stay distinct from the Failure copy.
        _View.m_StatsDisplayer = Stats(_Content, _Name + "Stats");
        RankingProgress rank = Child<RankingProgress>(_Content, _Name + "Rank");
        Set(rank, "m_Icon", Child<Image>(rank.gameObject, _Name + "RankIcon"));
        Set(rank, "m_Banner", Child<Image>(rank.gameObject, _Name + "RankBanner"));
        Set(rank, "m_ProgressBar", Child<Slider>(rank.gameObject, _Name + "RankProgress"));
        Set(rank, "m_XpText", Child<Text>(rank.gameObject, _Name + "Xp"));
        Set(rank, "m_RankText", Child<Text>(rank.gameObject, _Name + "RankName"));
        _View.m_RankingProgress = rank;
        _View.m_RewardText = Child<Text>(_Content, _Name + "Reward");

        // The result panel matches the game mode view: a time-break score pair, three series dots
        // and five streak dots with a cursor.
        GameResultSubView panel = Child<GameResultSubView>(_Content, _Name + "Panel");
        panel.m_TimeBreakGameObject = Ui(panel.gameObject, _Name + "TimeBreak");
        panel.m_TeamAScoreText = Label(panel.m_TimeBreakGameObject, _Name + "ScoreA");
        panel.m_TeamBScoreText = Label(panel.m_TimeBreakGameObject, _Name + "ScoreB");
        panel.m_TeamAScoreBackground = Child<Image>(panel.m_TimeBreakGameObject, _Name + "ScoreABackground");
        panel.m_TeamBScoreBackground = Child<Image>(panel.m_TimeBreakGameObject, _Name + "ScoreBBackground");
        panel.m_BestOfSeriesGameObject = Ui(panel.gameObject, _Name + "BestOfSeries");
        panel.m_MatchSerieDots = Dots(panel.m_BestOfSeriesGameObject, _Name + "SeriesDot", 3);
        panel.m_WinStreakGameObject = Ui(panel.gameObject, _Name + "WinStreak");
        panel.m_MatchStreakDots = Dots(panel.m_WinStreakGameObject, _Name + "StreakDot", 5);
        panel.m_Cursor = Child<Image>(panel.m_WinStreakGameObject, _Name + "Cursor");
        _View.m_GameResultSubView = panel;
    }

    private static void BuildShop(GameObject _Canvas)
    {
        ShopView view = Ui(_Canvas, "ShopView").AddComponent<ShopView>();
        view.m_UnlockText = Child<Text>(view.gameObject, "UnlockText");
        Button(view.gameObject, "BackButton", view.OnBackButton);

        view.m_CategoryButtons = new List<ShopCategoryButton>();
        // One tab is created per EShopCategory value, named after the value, for example the
        // category name followed by Tab.
        foreach (ShopView.EShopCategory category in Enum.GetValues(typeof(ShopView.EShopCategory)))
        {
            GameObject tab = Ui(view.gameObject, category + "Tab");
            tab.AddComponent<Image>();
            ShopCategoryButton button = tab.AddComponent<ShopCategoryButton>();
            // Each tab's Button calls its own ShopCategoryButton.Click and so reaches the view
            // only through that component.
            tab.AddComponent<Button>().onClick.AddListener(button.Click);
            button.m_Category = category;
            button.m_Icon = Child<Image>(tab, category + "Icon");
            button.m_NoveltyIcon = Ui(tab, category + "New");
            button.m_ActiveSprite = Sprite(category + "Active");
            button.m_InactiveSprite = Sprite(category + "Inactive");
            button.m_ActiveColor = Color.white;
            button.m_InactiveColor = Color.gray;
            view.m_CategoryButtons.Add(button);
        }

        view.m_ItemButtons = new List<ShopItemButton>();
        for (int i = 0; i < c_ShopItemCount; i++)
        {
            // Each slot has an Image and a Button whose listener is its ShopItemButton's Click,
            // plus four marker children named with the slot index.
            GameObject slot = Ui(view.gameObject, "Item" + i);
            slot.AddComponent<Image>();
            Button button = slot.AddComponent<Button>();
            ShopItemButton item = slot.AddComponent<ShopItemButton>();
            button.onClick.AddListener(item.Click);
            item.m_ID = i;
            item.m_SelectedItem = Ui(slot, "Item" + i + "Selected");
            item.m_LockedItem = Ui(slot, "Item" + i + "Locked");
            item.m_NoveltyIcon = Ui(slot, "Item" + i + "New");
            item.m_Random = Ui(slot, "Item" + i + "Random");
            view.m_ItemButtons.Add(item);
        }

        // m_ABGO is the coins-video button's object, and CoinsVideoUnavailable is its separate
        // m_NonABGO counterpart.
        CurrencyRVButton video = Child<CurrencyRVButton>(view.gameObject, "CoinsVideo");
        video.m_Button = Button(video.gameObject, "CoinsVideoButton", video.OnClick);
        video.m_ABGO = video.m_Button.gameObject;
        video.m_NonABGO = Ui(video.gameObject, "CoinsVideoUnavailable");
        video.m_Text = Label(video.m_ABGO, "CoinsVideoText");
        video.m_LoadingAnimator = Child<Animator>(video.gameObject, "CoinsVideoLoading");
    }

    // ---- Building blocks ----

    /// <summary>A child GameObject named _Name under _Parent, with a T (a Transform: the object alone).</summary>
    private static T Child<T>(GameObject _Parent, string _Name) where T : Component
    {
        // A RectTransform is used when T is a Graphic or when the parent is already a UI object,
        // so an Image under a plain prefab and every object under the canvas both get one.
        GameObject child = typeof(Graphic).IsAssignableFrom(typeof(T)) || _Parent.transform is RectTransform
            ? new GameObject(_Name, typeof(RectTransform))
            : new GameObject(_Name);
        // Passing false to SetParent keeps the child's default local position, rotation and scale
        // instead of preserving world values.
        child.transform.SetParent(_Parent.transform, false);
        // Every GameObject already has its Transform, or its RectTransform when created with one,
        // so those types are fetched; any other T is added.
        return typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform) ? child.GetComponent<T>() : child.AddComponent<T>();
    }

    /// <summary>
    /// Makes an empty UI object with only a RectTransform, used as a container or marker.
    /// </summary>
    private static GameObject Ui(GameObject _Parent, string _Name) => Child<RectTransform>(_Parent, _Name).gameObject;

    private static TextMeshProUGUI Label(GameObject _Parent, string _Name) => Child<TextMeshProUGUI>(_Parent, _Name);

    /// <summary>
    /// The button's graphic is an Image on the same object. The name given here is what
    /// Commands.Click looks for.
    /// </summary>
    private static Button Button(GameObject _Parent, string _Name, UnityAction _OnClick)
    {
        Image image = Child<Image>(_Parent, _Name);
        Button button = image.gameObject.AddComponent<Button>();
        button.onClick.AddListener(_OnClick);
        return button;
    }

    private static Sprite Sprite(string _Name) => new Sprite { name = _Name };

    /// <summary>Sets a serialized field, public or [SerializeField], as the scene would.</summary>
    private static void Set(object _Target, string _Field, object _Value)
    {
        // Private fields of a base class are not returned when searching from a derived type, so
        // each type up the chain is searched with DeclaredOnly, and the most derived match wins.
        for (Type type = _Target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(_Field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                field.SetValue(_Target, _Value);
                return;
            }
        }
        // A field name that matches no type in the chain throws, which stops the whole Build.
        throw new MissingFieldException(_Target.GetType().Name, _Field);
    }
}
