/*
 * Loads every customization asset from Resources, keeps which item is equipped in each shop
 * category, and tracks in-game events that move locked items toward being unlocked.
 * InventoryManager builds one combined Items list in Awake, numbers each asset by its index within
 * its own category, and stores the equipped index per category in persistent variables. Equip and
 * Preview raise one change event per category so listeners can redraw. InventoryTracker, created
 * and started by the manager, listens to game, ball, rank and currency events and writes Progress
 * on the locked items in that shared Items list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The negative order makes this Awake and Start run before those of scripts left at the default
/// order of 0, so their own Awake can already read the loaded arrays.
/// </summary>
[DefaultExecutionOrder(-10)]
public class InventoryManager : SingletonMB<InventoryManager>
{
    #region Class & Nested
    public delegate void OnTeamColorChangedEvent(TeamColorData _NewColor);
    public delegate void OnBallSkinChangedEvent(BallSkinData _NewBallSkin);
    public delegate void OnPlayerSkinChangedEvent(PlayerSkinData _NewPlayerSkin);
    public delegate void OnCelebrationChangedEvent(CelebrationData _NewCelebration);
    public delegate void OnPitchChangedEvent(PitchData _NewPitch);
    #endregion

    #region Members

    /// <summary>
    /// Persistent keys are the category's enum name plus this suffix, e.g. "BALL_equipped".
    /// </summary>
    private const string c_KeySuffix = "_equipped";
    /// <summary>
    /// Stored as the equipped ID to mean that the category is chosen at random; SetRandom writes it
    /// and IsRandom tests for it.
    /// </summary>
    private const    int c_RandomIndex = -1;
    /// <summary>
    /// One entry per ShopView.EShopCategory name, read and written with (int)category as the index,
    /// so this holds only while the enum values run 0, 1, 2 and so on in declaration order.
    /// </summary>
    public  List<PersistentVariable<int>> m_EquippedItems;

    public OnTeamColorChangedEvent    OnTeamColorChanged;
    public OnBallSkinChangedEvent     OnBallSkinChanged;
    public OnPlayerSkinChangedEvent   OnPlayerSkinChanged;
    public OnCelebrationChangedEvent  OnCelebrationChanged;
    public OnPitchChangedEvent        OnPitchChanged;

    #region Datas
    private ObjectiveIconData[] m_ObjectiveIcon;

    private InventoryTracker     m_Tracker;
    private RankingManager       m_RankingManager;
    #endregion

    #endregion

    #region API
    private       TeamColorData[]           TeamColors { get; set; }
    public        BallSkinData[]            BallSkins { get; private set; }
    private       PlayerSkinData[]          PlayerSkins { get; set; }
    private       CelebrationData[]         Celebrations { get; set; }
    public        PitchData[]               Pitches { get; private set; }
    public        List<UnlockableData>      Items { get; private set; }
    public        bool                      ContainsNovelty { get; private set; }

    public WeightedRandomizer<PlayerSkinData> SkinRandomizer { get; private set; }

    /// <summary>
    /// Picks one item with odds proportional to m_Ponderation; items whose weight is zero or less
    /// are never picked by the weighted path. Example: weights 3, 0, 5 give a total of 8; a roll of
    /// 0 to 2 returns the first item and 3 to 7 the third. If no weight is positive the total is 0,
    /// Random.Range(0, 0) returns 0, no item matches, and the unweighted fallback at the end picks
    /// instead.
    /// </summary>
    public T GetRandom<T>(T[] _Datas, bool _UsePonderation = true) where T : UnlockableData
    {
        if (!_UsePonderation)
        {
            return _Datas.GetRandom();
        }

        int l_MaxPonderation = 0;

        for (int i = 0; i < _Datas.Length; i++)
        {
            if (_Datas[i].m_Ponderation > 0)
            {
                l_MaxPonderation += _Datas[i].m_Ponderation;
            }
        }

        // The int overload excludes the upper bound, so the roll lies in [0, total) and each
        // running-sum threshold below is reached exactly once.
        int l_Rand = UnityEngine.Random.Range(0, l_MaxPonderation);
        int l_AccumulatePonderation = 0;

        for (int i = 0; i < _Datas.Length; i++)
        {
            if (_Datas[i].m_Ponderation > 0)
            {
                l_AccumulatePonderation += _Datas[i].m_Ponderation;

                if (l_Rand < l_AccumulatePonderation)
                {
                    return _Datas[i];
                }
            }
        }

        return _Datas.GetRandom();
    }

    #endregion

    #region Inner Workings
    /// <summary>
    /// Load order matters: Items must exist before the tracker starts, because StartTracking
    /// immediately writes currency progress into Items, and PlayerSkins plus m_RankingManager must
    /// be set before LoadRandomizer filters skins by rank.
    /// </summary>
    private void Awake()
    {
        m_RankingManager = RankingManager.Instance;

        #region Loading
        BallSkins            = Resources.LoadAll<BallSkinData>("Customization/Balls");
        TeamColors           = Resources.LoadAll<TeamColorData>("Customization/Colors");
        PlayerSkins          = Resources.LoadAll<PlayerSkinData>("Customization/Players");
        Celebrations         = Resources.LoadAll<CelebrationData>("Customization/Celebrations");
        Pitches              = Resources.LoadAll<PitchData>("Customization/Pitches");
        m_ObjectiveIcon      = Resources.LoadAll<ObjectiveIconData>("ObjectiveIcons");

        // Items holds balls, colors, player skins, celebrations and pitches in that order; the
        // tracker scans it for every progress update.
        Items = new List<UnlockableData>(BallSkins.Length + TeamColors.Length + Celebrations.Length + PlayerSkins.Length + Pitches.Length);
        Items.AddRange(BallSkins);
        Items.AddRange(TeamColors);
        Items.AddRange(PlayerSkins);
        Items.AddRange(Celebrations);
        Items.AddRange(Pitches);

        // Each asset's ID is its index within its own category array, so the same ID repeats
        // across categories and only means something together with a category. Equipped values and
        // the GetX(int) accessors all use these indices.
        SetIDs(BallSkins);
        SetIDs(TeamColors);
        SetIDs(PlayerSkins);
        SetIDs(Celebrations);
        SetIDs(Pitches);

        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].Load();
        }

        m_EquippedItems = new List<PersistentVariable<int>>();
        string[] enumNames = Enum.GetNames(typeof(ShopView.EShopCategory));

        for (int i = 0; i < enumNames.Length; i++)
        {
            m_EquippedItems.Add(new PersistentVariable<int>(enumNames[i] + c_KeySuffix, 0));
        }

        m_Tracker = new InventoryTracker();
        m_Tracker.StartTracking();

        // Cached here and refreshed by OnItemNoveltyChanged whenever any item's novelty flag
        // changes.
        ContainsNovelty = CheckForNovelty();

        UnlockableData.OnItemNoveltyChanged += OnItemNoveltyChanged;

        LoadRandomizer();
        #endregion

        m_RankingManager.OnRankUp += OnRankUp;
    }

    /// <summary>
    /// Only the first loaded ObjectiveIconData asset is consulted; Unity's overloaded truth test
    /// makes this return null when that asset has been destroyed.
    /// </summary>
    public Sprite GetObjectiveIcon(EUnlockingMethod _Objective)
    {
        if (!m_ObjectiveIcon[0]) { return null; }

        return m_ObjectiveIcon[0].GetObjectiveIcon(_Objective);
    }

    private void OnRankUp(int _NewRank)
    {
        LoadRandomizer();
    }

    /// <summary>
    /// Rebuilt from scratch at start and on every rank up, so the pool holds exactly the skins
    /// whose m_MinLevel does not exceed the current rank. Example: at rank 3, skins with minimum
    /// level 0 to 3 are added with their m_RandomWeight, and higher-level skins are left out.
    /// </summary>
    private void LoadRandomizer()
    {
        SkinRandomizer = new WeightedRandomizer<PlayerSkinData>();

        List<PlayerSkinData> l_SkinsAvailable = new List<PlayerSkinData>(PlayerSkins).FindAll(x =>
            x.m_MinLevel <= m_RankingManager.CurrentRank().Rank
            );

        for (int i = 0; i < l_SkinsAvailable.Count; i++)
        {
            SkinRandomizer.AddElement(l_SkinsAvailable[i], l_SkinsAvailable[i].m_RandomWeight);
        }
    }

    /// <summary>
    /// Runs after every Awake, so the daily login check happens once the tracker is fully
    /// subscribed.
    /// </summary>
    private void Start()
    {
        m_Tracker.CheckDays();
    }

    /// <summary>
    /// The novelty event is static, so leaving it subscribed would keep calling this destroyed
    /// instance.
    /// </summary>
    private void OnDestroy()
    {
        UnlockableData.OnItemNoveltyChanged -= OnItemNoveltyChanged;
    }

    private void OnItemNoveltyChanged()
    {
        ContainsNovelty = CheckForNovelty();
    }

    /// <summary>
    /// For the "With_AB_RandomBallAndPitch" cohort only team colors, player skins and celebrations
    /// count, so new balls or pitches do not set ContainsNovelty; every other cohort checks every
    /// item.
    /// </summary>
    private bool CheckForNovelty()
    {
        if (DalmevanSauce.GetPlayerCohort() == "With_AB_RandomBallAndPitch")
        {
            for (int i = 0; i < TeamColors.Length; i++)
            {
                if (TeamColors[i].Novelty)
                {
                    return true;
                }
            }

            for (int i = 0; i < PlayerSkins.Length; i++)
            {
                if (PlayerSkins[i].Novelty)
                {
                    return true;
                }
            }

            for (int i = 0; i < Celebrations.Length; i++)
            {
                if (Celebrations[i].Novelty)
                {
                    return true;
                }
            }

            return false;
        }
        else
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Novelty)
                {
                    return true;
                }
            }

            return false;
        }

    }

    /// <summary>
    /// Does nothing if the ID is already equipped. Tracking is skipped for negative IDs such as the
    /// random marker, because it looks the item up by index. Writing the persistent value and then
    /// calling ResetPreview notifies listeners with the newly equipped data.
    /// </summary>
    public void Equip(ShopView.EShopCategory _Category, int _ID)
    {
        if (m_EquippedItems[(int)_Category].Value != _ID)
        {
            if (_ID >= 0)
            {
                TrackingManager.Instance.TrackEquipItem(GetCategoryData(_Category)[_ID], _Category);
            }
            m_EquippedItems[(int)_Category].Value = _ID;
            ResetPreview(_Category);
        }
    }

    /// <summary>
    /// The null check lets this run before Awake has created the equipped list; it is then a no-op.
    /// </summary>
    public void EquipBasicSkin()
    {
        if (m_EquippedItems != null && m_EquippedItems[(int)ShopView.EShopCategory.SKIN].Value != 0)
        {
            m_EquippedItems[(int)ShopView.EShopCategory.SKIN].Value = 0;
            ResetPreview(ShopView.EShopCategory.SKIN);
        }
    }

    /// <summary>
    /// Re-broadcasts the equipped item, which undoes any earlier Preview of another ID.
    /// </summary>
    public void ResetPreview(ShopView.EShopCategory _Category)
    {
        Preview(_Category, GetEquippedID(_Category));
    }

    /// <summary>
    /// Raises the category's change event with the data for _ID without touching the stored
    /// equipped value. Out-of-range IDs behave as each accessor does: ball and celebration indices
    /// are clamped, a bad pitch ID yields null, while color and skin IDs index the array directly.
    /// </summary>
    public void Preview(ShopView.EShopCategory _Category, int _ID)
    {
        switch (_Category)
        {
            case ShopView.EShopCategory.COLOR:
                if (OnTeamColorChanged != null)
                {
                    OnTeamColorChanged.Invoke(GetTeamColor(_ID));
                }
                break;
            case ShopView.EShopCategory.BALL:
                if (OnBallSkinChanged != null)
                {
                    OnBallSkinChanged.Invoke(GetBallSkin(_ID));
                }
                break;
            case ShopView.EShopCategory.CELEBRATION:
                if (OnCelebrationChanged != null)
                {
                    OnCelebrationChanged.Invoke(GetCelebration(_ID));
                }
                break;
            case ShopView.EShopCategory.SKIN:
                if (OnPlayerSkinChanged != null)
                {
                    OnPlayerSkinChanged.Invoke(GetPlayerSkin(_ID));
                }
                break;
            case ShopView.EShopCategory.PITCH:
                if (OnPitchChanged != null)
                {
                    OnPitchChanged.Invoke(GetPitch(_ID));
                }
                break;
            default:
                break;
        }
    }

    public int GetEquippedID(ShopView.EShopCategory _Category)
    {
        return m_EquippedItems[(int)_Category].Value;
    }

    /// <summary>
    /// Returns the category's own typed array viewed as UnlockableData[] through array covariance,
    /// so the indices match item IDs. An unknown category yields null.
    /// </summary>
    public UnlockableData[] GetCategoryData(ShopView.EShopCategory _Category)
    {
        switch (_Category)
        {
            case ShopView.EShopCategory.COLOR:
                return TeamColors;
            case ShopView.EShopCategory.BALL:
                return BallSkins;
            case ShopView.EShopCategory.CELEBRATION:
                return Celebrations;
            case ShopView.EShopCategory.SKIN:
                return PlayerSkins;
            case ShopView.EShopCategory.PITCH:
                return Pitches;
            default:
                return null;
        }
    }

    #region Datas Accessor
    public TeamColorData GetPlayerTeamColor()
    {
        return GetTeamColor(GetEquippedID(ShopView.EShopCategory.COLOR));
    }

    public TeamColorData GetTeamColor(int _ID)
    {
        return TeamColors[_ID];
    }

    /// <summary>
    /// Works on a copy, drops the player's own color by its equipped index, then drops every color
    /// of the same non-empty family. Example: red and orange share a family and blue does not; with
    /// red equipped the copy becomes orange and blue, the family filter removes orange, and blue is
    /// returned. Colors with an empty family are only excluded by index.
    /// </summary>
    public TeamColorData GetOpponentTeamColor()
    {
        List<TeamColorData> l_Rest = new List<TeamColorData>(TeamColors);
        int l_UsedIndex = GetEquippedID(ShopView.EShopCategory.COLOR);

        l_Rest.RemoveAt(l_UsedIndex);
        TeamColorData l_Player = GetPlayerTeamColor();

        if (!string.IsNullOrEmpty(l_Player.m_ColorFamily))
        {
            l_Rest.RemoveAll(x => string.Equals(l_Player.m_ColorFamily, x.m_ColorFamily));
        }

        return l_Rest[UnityEngine.Random.Range(0, l_Rest.Count)];
    }

    public BallSkinData GetBallSkin()
    {
        return GetBallSkin(GetEquippedID(ShopView.EShopCategory.BALL));
    }

    public BallSkinData GetBallSkin(int _ID)
    {
        // Clamped as GetCelebration is, so the random marker -1 resolves to the first ball.
        return BallSkins[Mathf.Clamp(_ID, 0, BallSkins.Length - 1)];
    }

    public CelebrationData GetCelebration()
    {
        return GetCelebration(GetEquippedID(ShopView.EShopCategory.CELEBRATION));
    }

    public CelebrationData GetCelebration(int _ID)
    {
        // Clamping maps the random marker -1 to the first celebration and any too-large ID to the
        // last one.
        int l_NormalizedCelebrationIndex = Mathf.Clamp(_ID, 0, Celebrations.Length - 1);

        return Celebrations[l_NormalizedCelebrationIndex];
    }

    public PlayerSkinData GetPlayerSkin()
    {
        return GetPlayerSkin(GetEquippedID(ShopView.EShopCategory.SKIN));
    }

    public PlayerSkinData GetPlayerSkin(int _ID)
    {
        return PlayerSkins[_ID];
    }

    /// <summary>
    /// Draws from the rank-filtered randomizer up to three times, retrying on null or on the skin
    /// the player has equipped. If every draw fails, it falls back to the first skin even when that
    /// is the equipped one.
    /// </summary>
    public PlayerSkinData GetRandomTeamSkin()
    {
        int l_SkinEquippedIndex = GetEquippedID(ShopView.EShopCategory.SKIN);
        PlayerSkinData l_NewPlayerSkin = null;
        int l_RetryLimit = 3;

        while ((l_NewPlayerSkin == null || l_NewPlayerSkin.ID == l_SkinEquippedIndex) && l_RetryLimit > 0)
        {
            l_NewPlayerSkin = SkinRandomizer.TakeOne();
            l_RetryLimit--;
        }

        if (l_NewPlayerSkin == null || l_NewPlayerSkin.ID == l_SkinEquippedIndex)
        {
            l_NewPlayerSkin = PlayerSkins[0];
        }

        return l_NewPlayerSkin;
    }

    public PitchData GetPitch()
    {
        return GetPitch(GetEquippedID(ShopView.EShopCategory.PITCH));
    }

    /// <summary>
    /// Both bounds are checked, so -1 or a too-large ID yields null rather than an exception.
    /// </summary>
    public PitchData GetPitch(int _ID)
    {
        if (Pitches.Length > _ID && _ID >= 0)
        {
            return Pitches[_ID];
        }

        return null;
    }

    /// <summary>
    /// Public so other code can renumber an array; Awake calls it once per category before loading
    /// items.
    /// </summary>
    public void SetIDs(UnlockableData[] _Datas)
    {
        for (int i = 0; i < _Datas.Length; i++)
        {
            _Datas[i].SetID(i);
        }
    }
    #endregion

    public int GetUnlockedCount(ShopView.EShopCategory _Category)
    {
        return new List<UnlockableData>(GetCategoryData(_Category)).FindAll(x => x.Unlocked).Count;
    }

    #region Randomizer
    public void SetRandom(ShopView.EShopCategory _Category)
    {
        Equip(_Category, InventoryManager.c_RandomIndex);
    }

    public bool IsRandom(ShopView.EShopCategory _Category)
    {
        return GetEquippedID(_Category) == InventoryManager.c_RandomIndex;
    }

    /// <summary>
    /// Takes the first entry of a shuffled copy of the unlocked pitches, so each unlocked pitch is
    /// equally likely.
    /// </summary>
    public PitchData GetRandomPossessedPitch()
    {
        List<PitchData> l_Possessed = new List<PitchData>(Pitches).FindAll(x => x.Unlocked);
        l_Possessed.Shuffle();

        return l_Possessed[0];
    }
    #endregion

    #endregion
}

/// <summary>
/// Turns match events into Progress changes on locked items. Counting methods add to progress,
/// while rank and currency overwrite it with the current total.
/// </summary>
public class InventoryTracker
{
    #region Members
    private InventoryManager     m_Inventory;
    private PlayerManager        m_PlayerManager;
    private Ball                 m_Ball;
    private Managers.GameManager m_GameManager;
    private GameModeManager      m_GameModeManager;
    
    private List<Player>         m_TrackedPlayers;
    private bool                 m_Playing;

    /// <summary>
    /// Holds the Time.time of the current team A pickup, or 0 when no team A player has the ball;
    /// OnBallHolderChange treats a value above Epsilon as an open possession.
    /// </summary>
    private float                m_PossessionTime;
    private PersistentVariable<string> m_LastLoginPersistentDate;
    private DateTime m_LastLogin;
    private float                m_PickUpBallAt;
    #endregion

    /// <summary>
    /// The setter also persists the value as a long date string, so only the calendar date is kept
    /// and the time of day is lost.
    /// </summary>
    private DateTime LastLogin
    {
        get { return m_LastLogin; }
        set { m_LastLogin = value; m_LastLoginPersistentDate.Value = m_LastLogin.ToString("D"); }
    }

    public void StartTracking()
    {
        // A first run stores DateTime.MinValue, so the first CheckDays always counts as a new day.
        m_LastLoginPersistentDate = new PersistentVariable<string>("LastLogin", DateTime.MinValue.ToString("D"));
        m_LastLogin = DateTime.Parse(m_LastLoginPersistentDate.Value);

        m_Inventory     = SingletonMB<InventoryManager>.Instance;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;
        m_GameManager   = SingletonMB<Managers.GameManager>.Instance;
        m_Ball          = SingletonMB<Ball>.Instance;
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
        m_Playing       = false;

        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
        SingletonMB<RankingManager>.Instance.OnRankUp += OnRankUp;
        m_Ball.OnTouchDown += OnTouchDown;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
        SingletonMB<UserInfo>.Instance.OnCurrencyChange += OnCurrencyChangeEvent;

        // Syncs currency-based items with the balance held at start, before any change event has
        // fired.
        SetUnlockProgression(SingletonMB<UserInfo>.Instance.Currency, EUnlockingMethod.CURRENCY);
    }

    /// <summary>
    /// Adds at most one PLAY_DAYS step per call, and only when the stored day, month or year is
    /// smaller than today's. It then saves the current date, so another call on the same day adds
    /// nothing.
    /// </summary>
    public void CheckDays()
    {
        if (LastLogin.Day < DateTime.Now.Day || LastLogin.Month < DateTime.Now.Month || LastLogin.Year < DateTime.Now.Year)
        {
            IncreaseUnlockProgression(1, EUnlockingMethod.PLAY_DAYS);
            LastLogin = DateTime.Now;
        }
    }

    /// <summary>
    /// The new rank is written as absolute progress, not added.
    /// </summary>
    private void OnRankUp(int _NewRank)
    {
        SetUnlockProgression(_NewRank, EUnlockingMethod.REACH_RANK);
    }

    /// <summary>
    /// The player list is kept so that UntrackPlayers detaches from the same instances it attached
    /// to.
    /// </summary>
    public void StartGameTracking()
    {
        m_PossessionTime = 0;
        m_TrackedPlayers = m_PlayerManager.GetPlayers();
        TrackPlayers();
    }

    /// <summary>
    /// In TouchdownStreakMode games are counted per touchdown in OnTouchDown instead, so they are
    /// not counted here as well. Items with the ONE_GAME timeframe are then zeroed, so their goal
    /// has to be met within a single game.
    /// </summary>
    public void EndGameTracking()
    {
        if (!(m_GameModeManager.GameMode is TouchdownStreakMode))
        {
            IncreaseUnlockProgression(1, EUnlockingMethod.PLAYED_GAMES);
        }
        UntrackPlayers();

        m_PossessionTime = 0;

        ResetUnlockProgression(0, EUnlockingTimeframe.ONE_GAME);
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        switch (_GamePhase)
        {
            case GamePhase.KICKOFF:
                {
                    break;
                }
            case GamePhase.GAME:
                {
                    StartGameTracking();
                    break;
                }
            case GamePhase.SUCCESS:
                {
                    // The win is added before EndGameTracking zeroes ONE_GAME progress, so this
                    // order has to stay.
                    if (!(m_GameModeManager.GameMode is TouchdownStreakMode))
                    {
                        IncreaseUnlockProgression(1, EUnlockingMethod.WIN);
                    }
                    EndGameTracking();
                    break;
                }
            case GamePhase.FAILURE:
                {
                    EndGameTracking();
                    break;
                }
            default:
                break;
        }
    }

    private void TrackPlayers()
    {
        m_Playing = true;

        for (int i = 0; i < m_TrackedPlayers.Count; i++)
        {
            m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall  += OnInterceptBall;
            m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy      += OnBumpEnemy;
        }
    }

    private void UntrackPlayers()
    {
        m_Playing = false;

        for (int i = 0; i < m_TrackedPlayers.Count; i++)
        {
            m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall -= OnInterceptBall;
            m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy     -= OnBumpEnemy;
        }
    }

    private void OnBumpEnemy(Player _Player)
    {
        if (_Player != null && _Player.Team == Team.A)
        {
            IncreaseUnlockProgression(1, EUnlockingMethod.TACKLE);
        }
    }

    private void OnInterceptBall(Player _Player)
    {
        if (_Player != null && _Player.Team == Team.A)
        {
            IncreaseUnlockProgression(1, EUnlockingMethod.INTERCEPTION);
        }
    }

    /// <summary>
    /// Closes the team A possession that just ended, then opens a new one if the ball went to a
    /// team A player. Example: a pickup at time 12.0 on yard 20 and a loss at 15.5 on yard 45 add
    /// 3.5 to BALL_POSSESSION and 25 to DISTANCE. Backward movement counts as 0 distance, and a
    /// single possession adds at most 100.
    /// </summary>
    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {
        if (_LastHolder != null && _LastHolder.Team == Team.A && m_PossessionTime > Mathf.Epsilon)
        {
            IncreaseUnlockProgression(Time.time - m_PossessionTime, EUnlockingMethod.BALL_POSSESSION);
            IncreaseUnlockProgression(Mathf.Clamp(_YardPosition - m_PickUpBallAt, 0f, 100f), EUnlockingMethod.DISTANCE);
            m_PossessionTime = 0;
            m_PickUpBallAt = default;
        }
        // A pass to a team A player starts the next possession at once.
        if (_Holder != null && _Holder.Team == Team.A)
        {
            m_PossessionTime = Time.time;
            m_PickUpBallAt = _YardPosition;
        }
    }
    
    /// <summary>
    /// Team A touchdowns count toward scoring items, plus the overtime method while golden goal is
    /// active. In TouchdownStreakMode every touchdown by either team also counts as a played game,
    /// and it counts as a win when the scoring team is A.
    /// </summary>
    private void OnTouchDown(Team _Team, Player _Player)
    {
        if (_Player != null && _Player.Team == Team.A)
        {
            IncreaseUnlockProgression(1, EUnlockingMethod.SCORE_TOUCHDOWN);

            if (m_GameManager.IsGoldenGoal())
            {
                IncreaseUnlockProgression(1, EUnlockingMethod.SCORE_OVERTIME_TOUCHDOWN);
            }
        }

        if (m_GameModeManager.GameMode is TouchdownStreakMode)
        {
            IncreaseUnlockProgression(1, EUnlockingMethod.PLAYED_GAMES);

            if (_Team == Team.A)
            {
                IncreaseUnlockProgression(1, EUnlockingMethod.WIN);
            }
        }
    }

    /// <summary>
    /// Only locked items whose unlocking method matches are changed; unlocked items keep their
    /// final progress.
    /// </summary>
    private void IncreaseUnlockProgression(float _Value, EUnlockingMethod _Method)
    {
        for (int i = 0; i < m_Inventory.Items.Count; i++)
        {
            if (!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingMethod == _Method)
            {
                m_Inventory.Items[i].Progress += _Value;
            }
        }
    }

    private void SetUnlockProgression(float _Value, EUnlockingMethod _Method)
    {
        for (int i = 0; i < m_Inventory.Items.Count; i++)
        {
            if (!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingMethod == _Method)
            {
                m_Inventory.Items[i].Progress = _Value;
            }
        }
    }

    /// <summary>
    /// Selects items by unlocking timeframe rather than by method, so one call clears every locked
    /// item of that timeframe whatever it counts.
    /// </summary>
    private void ResetUnlockProgression(float _Value, EUnlockingTimeframe _Timeframe)
    {
        for (int i = 0; i < m_Inventory.Items.Count; i++)
        {
            if (!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingTimeframe == _Timeframe)
            {
                m_Inventory.Items[i].Progress = _Value;
            }
        }
    }

    /// <summary>
    /// The new balance replaces progress, so spending currency can also lower it.
    /// </summary>
    private void OnCurrencyChangeEvent(int _Value)
    {
        SetUnlockProgression(_Value, EUnlockingMethod.CURRENCY);
    }
}
