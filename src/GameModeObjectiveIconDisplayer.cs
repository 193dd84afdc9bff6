/*
 * Shows an icon for the current game mode's objective type on the attached Image. Activation shows
 * the image and refreshes. Refresh asks GameModeManager's current mode for its objective type and
 * InventoryManager for the matching sprite. If no sprite exists for that type, the displayer
 * deactivates itself, which hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class GameModeObjectiveIconDisplayer : DataDisplayer
{
    private Image               m_Icon;
    private InventoryManager    m_InventoryManager;
    private GameModeManager     m_GameModeManager;
    

    /// <summary>
    /// Looked up once from the singleton and cached; the lookup runs again only while the field is
    /// null.
    /// </summary>
    private InventoryManager    InventoryManager
    {
        get
        {
            if (m_InventoryManager == null)
                return m_InventoryManager = InventoryManager.Instance;
            else
                return m_InventoryManager;
        }
    }

    private GameModeManager   GameModeManager
    {
        get
        {
            if (m_GameModeManager == null)
                return m_GameModeManager = GameModeManager.Instance;
            else
                return m_GameModeManager;
        }
    }


    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive))
            return;

        base.Active(_IsActive);

        m_Icon.gameObject.SetActive(_IsActive);

        if (_IsActive)
        {
            Refresh();
        }
    }

    public void DisplayObjectiveIcon(EUnlockingMethod _Objective)
    {

        if (!m_Icon)
            return ; 

        Sprite sprite = InventoryManager.GetObjectiveIcon(_Objective);

        if (sprite)
            m_Icon.sprite = sprite;
        else
            Active(false);
        
    }


    void Awake()
    {
        m_Icon = GetComponent<Image>();
    }

    public override void Reset()
    {
        // Asks for the NONE objective's icon; if the inventory has no sprite for it, the icon
        // hides.
        DisplayObjectiveIcon(EUnlockingMethod.NONE);
    }

    public override void Refresh()
    {
        DisplayObjectiveIcon(GameModeManager.GameMode.GetObjectiveType());
    }
}
