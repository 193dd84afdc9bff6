/*
 * Shows or hides a name label for a character based on a display mode and whether that character
 * leads. The mode is set on Start or on the first SetLabel call, whichever comes first. As
 * written, the mode is always NONE, so Show always deactivates the label.
 */
using UnityEngine;

public class PlayerLabel : MonoBehaviour
{
    public enum EDisplayMode
    {
        NONE = 0,
        LEADER,
        ALL
    }

    private Sprite m_DefaultSprite;

    private TMPro.TextMeshPro m_LabelName;

    private bool m_IsLeader;
    private EDisplayMode m_DisplayMode;

    private bool m_Init;

    /// <summary>
    /// Lazily takes the sprite of the first child SpriteMask, including inactive children, and
    /// caches it once it is non-null.
    /// </summary>
    private Sprite DefaultSprite
    {
        get
        {
            if (m_DefaultSprite == null)
            {
                m_DefaultSprite = GetComponentInChildren<SpriteMask>(true).sprite;
            }

            return m_DefaultSprite;
        }
    }

    private void Awake()
    {
        m_LabelName = GetComponentInChildren<TMPro.TextMeshPro>();
    }

    void Start()
    {
        GetDisplayMode();
    }


    private void GetDisplayMode()
    {
        m_DisplayMode = EDisplayMode.NONE;
        m_Init = true;
    }

    public void SetLabel(TeamColorData _ColorData, string _Name)
    {
        m_LabelName.text = _Name;

        // SetLabel can arrive before Start, so the mode is initialised here if that has not
        // happened yet.
        if (!m_Init)
        {
            GetDisplayMode();
        }
    }

    public void SetLeader(bool _Leader)
    {
        m_IsLeader = _Leader;
    }

    public void Show()
    {
        bool l_Display = false;

        // LEADER shows the label only while SetLeader(true) holds, ALL always shows it, and NONE
        // leaves it hidden.
        switch (m_DisplayMode)
        {
            case EDisplayMode.LEADER:
                if (m_IsLeader)
                {
                    l_Display = true;
                }
                break;

            case EDisplayMode.ALL:
                l_Display = true;
                break;
        }

        gameObject.SetActive(l_Display);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
