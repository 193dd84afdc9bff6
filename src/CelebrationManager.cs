/*
 * Shows character puppets on three stages (shop, end-of-match celebration and intro) and chooses
 * which animation each one plays. Awake splits the celebration stage's puppets into the player and
 * four opponents, then subscribes to game-phase, equipped-celebration and shop-category events.
 * Each game-phase change turns on only the stage for that phase. After a match it dresses and
 * animates the winning and losing sides. In the shop, the m_Animate flag set by category changes
 * decides whether a newly equipped celebration is previewed on the shop puppet.
 */
using System.Collections.Generic;
using UnityEngine;

public class CelebrationManager : SingletonMB<CelebrationManager>
{
    /// <summary>
    /// Maps each celebration enum value to the animation clip name handed to PlayAnimation. Its
    /// Count also bounds the random opponent celebration index in SetOpponents, so adding entries
    /// widens that range.
    /// </summary>
    public static Dictionary<CelebrationAnim, string> m_Celebrations = new Dictionary<CelebrationAnim, string>()
    {
        {CelebrationAnim.Sad, "sad"},
        {CelebrationAnim.Idle, "Idle"},
        {CelebrationAnim.Victory, "victory"},
        {CelebrationAnim.Chicken, "dance_01_Chicken"},
        {CelebrationAnim.HipHop, "dance_02_HipHop"},
        {CelebrationAnim.Robot, "dance_03_Robot"},
        {CelebrationAnim.Thriller, "dance_04_Thriller"},
        {CelebrationAnim.Wave, "dance_05_Wave"},
        {CelebrationAnim.Jump, "dance_06_Jump"},
        {CelebrationAnim.HipHop2, "dance_07_HipHop2"},
        {CelebrationAnim.BreakDance, "dance_8_BreakDance"},
        {CelebrationAnim.Clubing, "dance_9_Clubing"},
        {CelebrationAnim.Ballet, "dance_10_Ballet"},
        {CelebrationAnim.AirGuitar, "dance_11_AirGuitar"},
        {CelebrationAnim.BellyDance, "dance_12_BellyDance"},
        {CelebrationAnim.PlayCrowd, "dance_13_PlayCrowd"},
        {CelebrationAnim.Twerk, "dance_14_Twerk"},
    };

    private FSMManager m_FsmManager;
    private PlayerManager m_PlayerManager;
    private InventoryManager m_InventoryManager;

    private CelebrationAnim m_UserCelebration;

    [SerializeField] private PuppetStage m_CelebrationStage;
    [SerializeField] private PuppetStage m_ShopStage;
    [SerializeField] private PuppetStage m_IntroStage;
       
    /// <summary>
    /// Pool drawn from at random whenever a side loses. It needs at least one entry, because
    /// Random.Range(0, 0) returns 0 and indexing an empty array throws.
    /// </summary>
    [SerializeField] private CelebrationData[] m_DefeatDances; 

    private CharacterSkinController m_ShopPuppet;
    private CharacterSkinController m_PlayerPuppet;
    private CharacterSkinController[] m_OpponnentPuppets;
    private CharacterSkinController[] m_IntroPuppets;

    /// <summary>
    /// True only while the shop shows the celebration category. OnShopCategoryChanged sets it and
    /// OnCelebrationChanged reads it to decide whether to preview.
    /// </summary>
    private bool m_Animate;

    private void Awake()
    {
        // Passing true includes inactive children, so puppets are found even while the stage is
        // switched off. They come back in hierarchy order: the first is taken as the player and
        // the next four as opponents, so the stage needs at least five.
        var puppets = m_CelebrationStage.GetComponentsInChildren<CharacterSkinController>(true);
        m_PlayerPuppet = puppets[0];
        m_OpponnentPuppets = new CharacterSkinController[] { puppets[1], puppets[2], puppets[3], puppets[4] };
        m_ShopPuppet = m_ShopStage.GetComponentInChildren<CharacterSkinController>(true);

        m_IntroPuppets = m_IntroStage.GetComponentsInChildren<CharacterSkinController>(true);

        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;

        m_FsmManager.onGamePhaseChanged += GamePhaseChanged;
        m_InventoryManager.OnCelebrationChanged += OnCelebrationChanged;

        SingletonMB<ShopView>.Instance.OnShopCategoryChange += OnShopCategoryChanged;
    }

    private void OnShopCategoryChanged(ShopView.EShopCategory _Newcategory, ShopView.EShopCategory _Oldcategory)
    {
        m_ShopStage.Activate(true);

        m_Animate = _Newcategory == ShopView.EShopCategory.CELEBRATION;

        // Any category other than celebration resets the shop puppet to Idle and leaves the flag
        // false.
        if (!m_Animate)
        {
            m_ShopPuppet?.m_CharacterSkin.PlayAnimation(m_Celebrations[CelebrationAnim.Idle], 1f);

            return;
        }

        // The preview uses the celebration the inventory currently returns, so entering the
        // category shows what is equipped.
        var celebration = m_InventoryManager.GetCelebration();
        var celebrationAnim = celebration.m_CelebrationAnim;
        m_ShopPuppet?.m_CharacterSkin.PlayAnimation(m_Celebrations[celebrationAnim], 1f);
    }

    private void OnCelebrationChanged(CelebrationData _Newcelebration)
    {
        // Equip events outside the celebration category are ignored, so the shop puppet keeps its
        // idle pose.
        if (!m_Animate)
        {
            return;
        }

        var celebrationAnim = _Newcelebration.m_CelebrationAnim;

        m_ShopPuppet.m_CharacterSkin.PlayAnimation(m_Celebrations[celebrationAnim], 1f);
    }

    private void GamePhaseChanged(GamePhase _Gamephase)
    {
        // The three stages' phase sets do not overlap, and each stage is deactivated for every
        // other phase, so at most one stage is visible after any phase change.
        m_ShopStage.Activate(_Gamephase == GamePhase.SHOP);
        m_CelebrationStage.Activate(_Gamephase == GamePhase.FAILURE ||
                                    _Gamephase == GamePhase.SUCCESS ||
                                    _Gamephase == GamePhase.TOURNAMENT_VICTORY);

        m_IntroStage.Activate(_Gamephase == GamePhase.INTRO);

        // SUCCESS and TOURNAMENT_VICTORY count as a Team A win and FAILURE as a Team B win. Other
        // phases only toggle stages, except INTRO, which also dresses the intro puppets.
        switch (_Gamephase)
        {
            case GamePhase.SUCCESS:
            case GamePhase.TOURNAMENT_VICTORY:
                DisplayVictory(Team.A);
                break;
            case GamePhase.FAILURE:
                DisplayVictory(Team.B);
                break;
            case GamePhase.INTRO:
                SetIntro();
                break;
        }
    }

    /// <summary>
    /// The winning side gets victory celebrations and the other side gets defeat dances. Any team
    /// other than A is treated as B.
    /// </summary>
    public void DisplayVictory(Team _Team)
    {
        if (_Team == Team.A)
        {
            SetUser(true);
            SetOpponents(false);
        }
        else
        {
            SetUser(false);
            SetOpponents(true);
        }
    }

    private void SetUser(bool _IsVictory)
    {
        // The player's look comes straight from Team A's stored skin and colour data, while
        // opponents look theirs up by ID.
        var skinData = m_PlayerManager.m_TeamAInfos.SkinData;
        var colorData = m_PlayerManager.m_TeamAInfos.ColorData;

        CelebrationData celebrationData;

        // A win plays the celebration returned by the inventory. A loss draws an index from 0 to
        // Length - 1, since the integer Random.Range excludes its maximum.
        if (_IsVictory)
        {
            celebrationData = m_InventoryManager.GetCelebration();
        }
        else
        {
            var celebrationIndex = UnityEngine.Random.Range(0, m_DefeatDances.Length);
            celebrationData = m_DefeatDances[celebrationIndex];
        }

        
        // Skin and celebration are both set before PlayCelebration is called on the player puppet.
        m_PlayerPuppet.InitializeCharacterSkin(colorData, skinData);
        m_PlayerPuppet.InitializeCelebration(celebrationData);
        m_PlayerPuppet.PlayCelebration();
    }

    private void SetOpponents(bool _IsVictory)
    {
        for (int i = 0; i < m_OpponnentPuppets.Length; i++)
        {
            // Team B's IDs do not change inside the loop, so every opponent gets the same skin and
            // colour while each draws its own celebration.
            var skinData =
                m_InventoryManager.GetPlayerSkin(m_PlayerManager.m_TeamBInfos.SkinID);
            
            var colorData =
                m_InventoryManager.GetTeamColor(m_PlayerManager.m_TeamBInfos.ColorID);

            CelebrationData celebrationData;
            
            if (_IsVictory)
            {
                // The integer Random.Range excludes its maximum, so with the 17 entries in
                // m_Celebrations this yields 2 to 16, never 0 or 1.
                var celebrationIndex = UnityEngine.Random.Range(2, m_Celebrations.Count);
                
                celebrationData =
                    m_InventoryManager.GetCelebration(celebrationIndex);
            }
            else
            {
                var celebrationIndex = UnityEngine.Random.Range(0, m_DefeatDances.Length);
                celebrationData = m_DefeatDances[celebrationIndex];
            }


            m_OpponnentPuppets[i].InitializeCharacterSkin(colorData, skinData);
            m_OpponnentPuppets[i].InitializeCelebration(celebrationData);
        }
    }

    private void SetIntro()
    {
        // Intro puppet 0 shows Team A and puppet 1 shows Team B, so the intro stage needs at least
        // two puppets.
        var skinDataA = m_PlayerManager.m_TeamAInfos.SkinData;
        var colorDataA = m_PlayerManager.m_TeamAInfos.ColorData;
        
        var skinDataB = m_InventoryManager.GetPlayerSkin(m_PlayerManager.m_TeamBInfos.SkinID);            
        var colorDataB = m_InventoryManager.GetTeamColor(m_PlayerManager.m_TeamBInfos.ColorID);
        
        m_IntroPuppets[0].InitializeCharacterSkin(colorDataA, skinDataA);
        m_IntroPuppets[1].InitializeCharacterSkin(colorDataB, skinDataB);
    }
}
