/*
 * Collapsible settings menu that is visible only in the MAIN_MENU and SUBSCRIPTION phases. Show
 * and Hide both collapse it, so it always appears closed. The settings button toggles between open
 * and closed. The other handlers flip vibration in UserInfo, restore purchases, open privacy
 * settings or start the no-ads purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;

public class SettingsView : View<SettingsView> 
{
    public float m_Size;
    public RectTransform m_ButtonContainer;
    public List<GameObject> m_Buttons;

    public GameObject m_NoAdsButton;
    
    public Image m_VibrationImage;
    public Sprite m_VibrationSprite;
    public Sprite m_NoVibrationSprite;

    private bool m_Opened = false;
    private UserInfo m_UserInfo;

    protected override void Awake()
    {
        base.Awake();
        m_UserInfo = SingletonMB<UserInfo>.Instance;
        // The premium check happens once, in Awake, so the no-ads button's state is set only at
        // startup.
        m_NoAdsButton.SetActive(!DalmevanSauce.IsPremium());
    }

    /// <summary>
    /// Unlike GameModeView, this handler does not call the base handler.
    /// </summary>
    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if(_Gamephase == GamePhase.MAIN_MENU || _Gamephase == GamePhase.SUBSCRIPTION)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public override void Show()
    {
        base.Show();
        Close();
    }

    public override void Hide()
    {
        base.Hide();
        Close();
    }

    private void Open()
    {
        m_Opened = true;
        // Height grows by one slot per button plus one: with m_Size 100 and 3 buttons the
        // container becomes 100 by 400, and Close returns it to 100 by 100.
        m_ButtonContainer.sizeDelta = new Vector2(m_Size, m_Size * (m_Buttons.Count + 1));
        for(int i = 0; i < m_Buttons.Count; i++)
            m_Buttons[i].SetActive(true);
    }

    private void Close()
    {
        m_Opened = false;
        m_ButtonContainer.sizeDelta = new Vector2(m_Size, m_Size);
        for (int i = 0; i < m_Buttons.Count; i++)
            m_Buttons[i].SetActive(false);
    }

    public void OnSettingsButton()
    {
        if(m_Opened)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public void OnRestoreButton()
    {
        DalmevanSauce.RestorePurchases();
    }

    public void OnVibrationButton()
    {
        if (m_UserInfo.IsVibration)
        {
            m_UserInfo.IsVibration = false;
            m_VibrationImage.sprite = m_NoVibrationSprite;
        }
        else
        {
            // The device vibrates only when vibration is being turned on, not when it is turned
            // off.
            Handheld.Vibrate();
            m_UserInfo.IsVibration = true;
            m_VibrationImage.sprite = m_VibrationSprite;
        }
    }

    public void OnGdprButton()
    {
        DalmevanSauce.ShowGDPRSettings(null);
    }

    public void OnNoAdsButton()
    {
        SingletonMB<IAPManager>.Instance.Purchase("com.samplestudio.ballmayhem.noads");
    }
}
