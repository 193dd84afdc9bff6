/*
 * One selectable skin model under a player. It is shown only when its m_SkinID matches the skin
 * chosen in the inventory, and it recolours one material slot when the team colour changes.
 * IsSkinRefreshed toggles the event subscriptions only on a real transition, so repeated sets
 * never subscribe twice.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class PlayerSkin : MonoBehaviour
{
    private InventoryManager m_InventoryManager;

    public int m_SkinID;

    public int m_MaterialIndex;
    [SerializeField]
    private SkinnedMeshRenderer m_SkinColor;

    private Material m_Material;

    private Animator m_Animator;

    private bool m_IsSkinRefreshed;

    public Animator Animator { get => m_Animator; set => m_Animator = value; }

    public Material Material 
    { 
        get => m_Material; 
        set 
        {
            m_Material = value;
            // Writing into the returned array alone would not reach the renderer, so the edited
            // array is assigned back.
            Material[] materials = m_SkinColor.materials;
            materials[m_MaterialIndex] = value;
            m_SkinColor.materials = materials;
        } 
    }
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

    private void Awake()
    {
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;

        m_Animator = GetComponent<Animator>();

        // Subscribing happens before the activation check, so a skin hidden here still hears skin
        // changes and can turn itself back on through CheckActivation.
        IsSkinRefreshed = true;

        gameObject.SetActive(m_InventoryManager.GetPlayerSkin().m_SkinID == m_SkinID);
    }

    private void SubscribeEvents (bool _IsSubscribed)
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

    private void OnTeamColorChanged (TeamColorData _Newcolor)
    {
        Material = _Newcolor.m_TeamMat;
    }

    private void OnPlayerSkinChanged (PlayerSkinData _Data)
    {
        CheckActivation(_Data.m_SkinID);
        // Reapplies the stored material once the matching skin may be active again.
        Material = m_Material;
    }

    public void CheckActivation (int _Index)
    {
        gameObject.SetActive(_Index == m_SkinID);
    }
}
