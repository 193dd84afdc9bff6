/*
 * One slot in the shop grid, showing either an unlockable item or a random pick. Load binds data,
 * marks the lock overlay and novelty and shows the slot; LoadRandom clears the data and shows the
 * random marker; Unload hides it. Click sends m_ID to OnClick, or 0 to OnClickToRandom, depending
 * on which load ran last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemButton : MonoBehaviour
{
    public OnButtonClicked OnClick;
    public OnButtonClicked OnClickToRandom;

    public GameObject m_SelectedItem = default;
    public GameObject m_LockedItem = default;
    public GameObject m_NoveltyIcon = default;
    public GameObject m_Random = default;
    /// <summary>
    /// The id passed to OnClick; it is set from outside, and Load leaves it unchanged.
    /// </summary>
    public int m_ID = default;

    public bool m_Locked = default;

    private GameObject m_GameObject = default;
    private UnlockableData m_Data = default;

    public Button Button { get; private set; }
    public Image Image { get; private set; }
    private bool IsRandom { get; set; }

    private void Awake()
    {
        Button = GetComponent<Button>();
        Image = Button.image;
        m_GameObject = gameObject;
        m_Locked = false;
    }

    public void Click()
    {
        if (!IsRandom)
        {
            OnClick?.Invoke(m_ID);
        }
        else
        {
            OnClickToRandom?.Invoke(0);
        }
    }

    public void SetSelected(bool _Active)
    {
        m_SelectedItem.SetActive(_Active);
    }

    public void Load(UnlockableData _Data)
    {
        m_Data = _Data;
        // Locked is the inverse of the data's Unlocked flag and drives the lock overlay.
        m_Locked = !_Data.Unlocked;
        m_LockedItem.SetActive(m_Locked);
        _Data.Show(Image);
        m_GameObject.SetActive(true);
        Refresh();
        m_Random.SetActive(false);
        IsRandom = false;
    }

    /// <summary>
    /// Only the novelty icon is updated. A random slot is skipped because LoadRandom sets m_Data to
    /// null.
    /// </summary>
    public void Refresh()
    {
        if(m_Data != null)
        {
            m_NoveltyIcon.SetActive(m_Data.Novelty);
        }
    }

    public void Unload()
    {
        m_GameObject.SetActive(false);
    }

    public void LoadRandom()
    {
        m_Random.SetActive(true);
        IsRandom = true;
        m_Data = null;
        m_Locked = false;
        m_LockedItem.SetActive(m_Locked);
        // Clears the sprite and tint that an earlier Load may have applied through the data's Show
        // call.
        Image.sprite = null;
        Image.color = Color.white;
        m_GameObject.SetActive(true);
        m_NoveltyIcon.SetActive(false);
    }
}
