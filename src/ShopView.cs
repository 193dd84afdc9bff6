using System;
using System.Collections.Generic;
using Dalmevan.LevelViews;
using UnityEngine.Events;
using UnityEngine.UI;

public delegate void OnButtonClicked(int _ID);

/// <summary>
/// The shop: one category's items at a time. Clicking an item previews it; an unlocked item is
/// equipped, a currency item is bought when the user can pay, a locked one shows its challenge.
/// </summary>
public class ShopView : View<ShopView>
{
    /// <summary>
    /// Values run 0..n-1: InventoryManager saves one equipped item per category at this index.
    /// </summary>
    public enum EShopCategory
    {
        COLOR,
        SKIN,
        CELEBRATION,
        BALL,
        PITCH,
    }

    public List<ShopItemButton> m_ItemButtons;
    public List<ShopCategoryButton> m_CategoryButtons;
    public Text m_UnlockText;

    /// <summary>
    /// (new category, old category).
    /// </summary>
    public UnityAction<EShopCategory, EShopCategory> OnShopCategoryChange = (_NewCategory, _OldCategory) => { };

    public EShopCategory CurrentCategory { get; private set; }

    private InventoryManager m_InventoryManager;
    private UserInfo m_UserInfo;
    private UnlockableData[] m_Items;

    protected override void Awake()
    {
        base.Awake();
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_UserInfo = SingletonMB<UserInfo>.Instance;

        for (int i = 0; i < m_ItemButtons.Count; i++)
        {
            m_ItemButtons[i].OnClick = OnItemClicked;
            m_ItemButtons[i].OnClickToRandom = OnRandomClicked;
        }
    }

    protected override void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        base.OnGamePhaseChanged(_GamePhase);

        if (_GamePhase == GamePhase.SHOP)
        {
            Show();
            ChangeCategory(CurrentCategory, true);
        }
    }

    /// <summary>
    /// Clicking the open category's button changes nothing; _Force reloads it anyway (when the
    /// shop opens).
    /// </summary>
    public void ChangeCategory(EShopCategory _Category, bool _Force)
    {
        if (_Category == CurrentCategory && !_Force)
            return;

        EShopCategory lOldCategory = CurrentCategory;
        CurrentCategory = _Category;
        m_UnlockText.text = string.Empty;
        LoadCategory();
        OnShopCategoryChange(_Category, lOldCategory);
    }

    /// <summary>
    /// In this cohort the ball and the pitch are drawn at random for each kick-off, so their
    /// categories offer only the random choice.
    /// </summary>
    private bool IsRandomCategory(EShopCategory _Category)
    {
        return DalmevanSauce.GetPlayerCohort() == Constants.ABTests.Shop.c_RandomBallAndPitch
            && (_Category == EShopCategory.BALL || _Category == EShopCategory.PITCH);
    }

    private void LoadCategory()
    {
        m_Items = m_InventoryManager.GetCategoryData(CurrentCategory);
        bool lRandom = IsRandomCategory(CurrentCategory);
        int lCount = lRandom ? 1 : m_Items.Length;

        for (int i = 0; i < m_ItemButtons.Count; i++)
        {
            ShopItemButton lButton = m_ItemButtons[i];
            if (i >= lCount)
            {
                lButton.Unload();
            }
            else if (lRandom)
            {
                lButton.LoadRandom();
                lButton.SetSelected(m_InventoryManager.IsRandom(CurrentCategory));
            }
            else
            {
                lButton.m_ID = m_Items[i].ID;
                lButton.Load(m_Items[i]);
                lButton.SetSelected(m_Items[i].ID == m_InventoryManager.GetEquippedID(CurrentCategory));
            }
        }

        for (int i = 0; i < m_CategoryButtons.Count; i++)
        {
            EShopCategory lCategory = m_CategoryButtons[i].m_Category;
            m_CategoryButtons[i].SetActive(lCategory == CurrentCategory);
            m_CategoryButtons[i].SetNovelty(!IsRandomCategory(lCategory)
                && Array.Exists(m_InventoryManager.GetCategoryData(lCategory), x => x.Novelty));
        }
    }

    private void OnItemClicked(int _ID)
    {
        UnlockableData lItem = m_Items[_ID];
        m_InventoryManager.Preview(CurrentCategory, _ID);

        if (!lItem.Unlocked && lItem.m_UnlockingMethod == EUnlockingMethod.CURRENCY && m_UserInfo.Currency >= lItem.m_UnlockingGoal)
        {
            m_UserInfo.AddCurrency(-(int)lItem.m_UnlockingGoal, true, true);
            lItem.Buy();
        }

        if (lItem.Unlocked)
        {
            m_InventoryManager.Equip(CurrentCategory, _ID);
            m_UnlockText.text = string.Empty;
        }
        else
        {
            m_UnlockText.text = $"{lItem.SetDescription()} ({(int)lItem.Progress}/{lItem.m_UnlockingGoal})";
        }

        lItem.Novelty = false;
        LoadCategory();
    }

    private void OnRandomClicked(int _ID)
    {
        m_InventoryManager.SetRandom(CurrentCategory);
        LoadCategory();
    }

    /// <summary>
    /// Every category shows its equipped item again before going back to the main menu.
    /// </summary>
    public void OnBackButton()
    {
        foreach (EShopCategory lCategory in Enum.GetValues(typeof(EShopCategory)))
        {
            m_InventoryManager.ResetPreview(lCategory);
        }
        m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
    }
}
