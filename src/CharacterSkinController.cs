/*
 * Owns the visible CharacterSkin of one character and swaps it through PoolManager pools keyed by
 * skin data. RefreshCharacterSkin returns the current model to its pool, takes a new instance,
 * recolours it and sets its mode from m_SkinType. Shop instances also follow InventoryManager and
 * ShopView events, so the preview tracks the chosen skin, colour, celebration and shop tab; they
 * load the saved choices in Start. A celebration plays when the skin reports its animator ready or
 * when a relevant change arrives.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CharacterSkinController : MonoBehaviour
{
    public CharacterSkin m_CharacterSkin;

    [SerializeField]
    private CharacterSkinType m_SkinType;

    [SerializeField]
    private TeamColorData m_ColorData;
    public TeamColorData ColorData => m_ColorData;

    [SerializeField]
    private PlayerSkinData m_SkinData;
    public PlayerSkinData SkinData => m_SkinData;

    [SerializeField]
    private CelebrationData m_CelebrationData;
    public CelebrationData CelebrationData
    {
        get => m_CelebrationData;
        private set => m_CelebrationData = value;
    }

    [SerializeField]
    private PhysicBody m_PhysicBody;

    private FSMManager m_FsmManager;
    private PoolManager m_PoolManager;
    private InventoryManager m_InventoryManager;

    private bool m_IsInCelebrationCategory;
    private bool m_IsInSkinCategory;

    private void Awake()
    {
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_PoolManager = SingletonMB<PoolManager>.Instance;
        // Only the shop preview subscribes to inventory and shop tab events.
        if (m_SkinType == CharacterSkinType.Shop)
        {

            SingletonMB<ShopView>.Instance.OnShopCategoryChange += OnShopCategoryChanged;
            m_InventoryManager.OnPlayerSkinChanged += OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;
            m_InventoryManager.OnCelebrationChanged += OnCelebrationChanged;
        }
    }

    private void OnShopCategoryChanged(ShopView.EShopCategory _Newcategory, ShopView.EShopCategory _Oldcategory)
    {
        m_IsInCelebrationCategory = _Newcategory == ShopView.EShopCategory.CELEBRATION;

        m_IsInSkinCategory = _Newcategory == ShopView.EShopCategory.SKIN;

        // Entering the celebration tab plays the equipped celebration; any other tab clears it, so
        // PlayCelebration falls back to Idle. Either way the model is reloaded from the current
        // skin data.
        if (m_IsInCelebrationCategory)
        {
            CelebrationData celebration = m_InventoryManager.GetCelebration();
            RefreshCharacterSkin(m_SkinData);
            InitializeCelebration(celebration);
            PlayCelebration();
        }
        else
        {
            RefreshCharacterSkin(m_SkinData);
            InitializeCelebration(null);
            PlayCelebration();
        }
    }


    private void Start()
    {
        if (m_SkinType == CharacterSkinType.Shop)
        {
            SetUserPrefs();
        }
    }

    private void Update()
    {
        if (m_PhysicBody != null)
        {
            // A squared length above 0.1 (a length above about 0.32) keeps LookRotation from being
            // given a zero or tiny vector.
            if (m_PhysicBody.Direction.sqrMagnitude > 0.1f)
            {
                transform.rotation = Quaternion.LookRotation(m_PhysicBody.Direction);
            }
        }
    }
    private void SetUserPrefs()
    {
        PlayerSkinData skinData = m_InventoryManager.GetPlayerSkin();
        TeamColorData colorData = m_InventoryManager.GetPlayerTeamColor();
        InitializeCharacterSkin(colorData, skinData);
    }

    private void OnCharacterSkinAnimatorReady()
    {
        if (m_SkinType == CharacterSkinType.Celebration || m_SkinType == CharacterSkinType.Shop)
        {
            PlayCelebration();
        }
    }

    private void OnTeamColorChanged (TeamColorData _ColorData)
    {
        m_ColorData = _ColorData;
        m_CharacterSkin.SetMaterial(m_ColorData);
    }

    private void OnPlayerSkinChanged (PlayerSkinData _NewSkinData)
    {
        if (m_FsmManager.currentPhase == GamePhase.SHOP)
        {
            RefreshCharacterSkin(_NewSkinData);
            // m_SkinData is updated after the refresh because SetCharacterSkin frees the old model
            // to the pool keyed by m_SkinData.
            m_SkinData = _NewSkinData;
        }
    }

    private void OnCelebrationChanged(CelebrationData _Newcelebration)
    {
        // Applies to the shop preview only while the celebration tab is open, and always to a
        // celebration-type model.
        if (m_IsInCelebrationCategory)
        {
            CelebrationData = _Newcelebration;
            PlayCelebration();
        }
        else if (m_SkinType == CharacterSkinType.Celebration)
        {
            CelebrationData = _Newcelebration;
            PlayCelebration();
        }
    }

    [ContextMenu("Play Celebration")]
    public void PlayCelebration()
    {
        if (CelebrationData != null)
        {
            // The celebration's m_CelebrationAnim indexes CelebrationManager.m_Celebrations to get
            // the animator state name.
            m_CharacterSkin.PlayAnimation(CelebrationManager.m_Celebrations[CelebrationData.m_CelebrationAnim], 1f);
        }
        else
        {
            m_CharacterSkin.PlayAnimation("Idle", 1f);
        }
    }

    public void InitializeCelebration(CelebrationData _CelebrationData)
    {
        CelebrationData = _CelebrationData;
    }

    [ContextMenu("Refresh Skin")]
    public void RefreshCharacterSkin(PlayerSkinData _SkinData)
    {
        // The pool for the new skin is created on first use, before an instance is requested.
        if(!m_PoolManager.HasPool(_SkinData.m_Key))
        {
            m_PoolManager.CreatePool(_SkinData.m_Key, _SkinData.m_SkinPrefab, 12);
        }

        m_CharacterSkin = SetCharacterSkin(_SkinData);

        // Stops before recolouring when the pooled object has no CharacterSkin component.
        if (m_CharacterSkin == null)
        {
            Debug.LogWarning("Character Skin is missing when refreshing");
            return;
        }
        m_CharacterSkin.SetMaterial(m_ColorData);
        m_CharacterSkin.SetSkinTo(m_SkinType);
    }

    public void InitializeCharacterSkin (TeamColorData _ColorData, PlayerSkinData _SkinData)
    {
        m_ColorData = _ColorData;
        RefreshCharacterSkin(_SkinData);
        // Assigned after the refresh for the same reason as in OnPlayerSkinChanged: the old model
        // must be freed under the previous key.
        m_SkinData = _SkinData;
    }

    private CharacterSkin SetCharacterSkin (PlayerSkinData _SkinData)
    {
        // The outgoing model stops forwarding animator-ready events. It then goes back to its pool
        // under the key of the current m_SkinData, or is only hidden if that pool does not exist.
        if(m_CharacterSkin != null)
        {
            m_CharacterSkin.OnAnimatorReady -= OnCharacterSkinAnimatorReady;

            if (m_PoolManager.HasPool(m_SkinData.m_Key))
            {
                m_PoolManager.FreeInstance(m_SkinData.m_Key, m_CharacterSkin.gameObject);
            }
            else
            {
                m_CharacterSkin.gameObject.SetActive(false);
            }
        }

        if (!m_PoolManager.HasPool(_SkinData.m_Key))
        {
            m_PoolManager.CreatePool(_SkinData.m_Key, _SkinData.m_SkinPrefab, 12);
        }
        CharacterSkin newSkin = m_PoolManager.GetInstance(_SkinData.m_Key).GetComponent<CharacterSkin>();
        // The new model takes the outgoing model's world pose, or the origin when there is none.
        // The position is set before parenting, and SetParent keeps world position by default.
        newSkin.transform.position = m_CharacterSkin != null ? m_CharacterSkin.transform.position : Vector3.zero;
        newSkin.transform.SetParent(transform);
        newSkin.transform.rotation = m_CharacterSkin != null ? m_CharacterSkin.transform.rotation : Quaternion.identity;
        newSkin.transform.localScale = _SkinData.m_SkinPrefab.transform.localScale;
        // The initial position is the prefab position plus the skin's offset; SetSkinTo later
        // moves the model there for every mode except ragdoll.
        newSkin.Initialize(_SkinData.m_SkinPrefab.transform.position + _SkinData.m_PrefabPositionOffset, _SkinData);
        newSkin.OnAnimatorReady += OnCharacterSkinAnimatorReady;
        return newSkin;
    }
}
