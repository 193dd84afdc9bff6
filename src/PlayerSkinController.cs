/*
 * Manages the PlayerSkin children of one player. The current index selects which child receives
 * material and animator calls; ActiveSkin and inventory events change that index. RefreshSkins
 * turns the children's own event subscriptions on or off, and this class's own subscriptions
 * follow the same transition-only rule as PlayerSkin.
 */
using System;
using UnityEngine;

[DefaultExecutionOrder(10)]
public class PlayerSkinController : MonoBehaviour, Celebration
{
    private InventoryManager m_InventoryManager;
    

    private int m_PlayerSkinIndex;
    private bool m_IsSkinRefreshed;

    [SerializeField]
    private PlayerSkin[] m_PlayerSkins;

    [SerializeField]
    private PlayerSkinData m_SkinData;

    private Material m_Material;

    public bool IsSkinRefreshed
    {
        get => m_IsSkinRefreshed;
        set
        {
            if (value && !m_IsSkinRefreshed)
            {
                m_IsSkinRefreshed = true;
                SubscribeEvents(true);
            }
            else if (!value && m_IsSkinRefreshed)
            {
                m_IsSkinRefreshed = false;
                SubscribeEvents(false);
            }
        }
    }

    public PlayerSkin PlayerSkin 
    {
        get
        {
            if (m_PlayerSkins == null)
            {
                m_PlayerSkins = GetComponentsInChildren<PlayerSkin>(true);
            }
            // Skin IDs are used directly as array indices, so the children must be ordered by ID.
            // The array is fetched lazily, inactive children included.
            return m_PlayerSkins[m_PlayerSkinIndex];
        }
    }

    public Material Material 
    {
        set 
        {
            m_Material = value;
            PlayerSkin.Material = m_Material;
        }
    }

    public Animator Animator 
    {
        get => PlayerSkin.Animator;
        set => PlayerSkin.Animator = value;
    }

    private void Awake()
    {
        m_PlayerSkins = GetComponentsInChildren<PlayerSkin>(true);
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        // The index must be read before the material is set, because the Material setter writes to
        // the skin at that index.
        IsSkinRefreshed = true;
        m_PlayerSkinIndex = m_InventoryManager.GetPlayerSkin().m_SkinID;
        Material = m_InventoryManager.GetPlayerTeamColor().m_TeamMat;
    }

    private void SubscribeEvents(bool _IsSubscribed)
    {
        if (_IsSubscribed)
        {
            m_InventoryManager.OnPlayerSkinChanged += OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;
        }
        else
        {
            m_InventoryManager.OnPlayerSkinChanged -= OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged -= OnTeamColorChanged;
        }
    }

    private void OnTeamColorChanged(TeamColorData _Newcolor)
    {
        // The material is only stored here; it reaches a skin the next time the Material setter
        // runs, such as on a skin change.
        m_Material = _Newcolor.m_TeamMat;
    }

    private void OnPlayerSkinChanged (PlayerSkinData _SkinData)
    {
        m_PlayerSkinIndex = _SkinData.m_SkinID;
        Material = m_Material;
    }

    public void PlayAnimation(string _Animation)
    {
        // Each call picks a speed between 0.7 and 1.3, so animations on different players run out
        // of step.
        Animator.speed = UnityEngine.Random.Range(0.7f,1.3f);
        Animator.Play(_Animation);
    }

    public void ActiveSkin (int _Index)
    {
        m_PlayerSkinIndex = _Index;
        for (int i = 0; i < m_PlayerSkins.Length; i++)
        {
            // Each child compares the index with its own m_SkinID, and only the children whose ID
            // matches stay active.
            m_PlayerSkins[i].CheckActivation(_Index);
        }
    }

    public void RefreshSkins (bool _IsRefresh)
    {
        for (int i = 0; i < m_PlayerSkins.Length; i++)
        {
            m_PlayerSkins[i].IsSkinRefreshed = _IsRefresh;
        }
    }
}
