using UnityEngine;

public class BannerBackground : MonoBehaviour
{
    private RectTransform _rect;

    private void Start()
    {
        _rect = GetComponent<RectTransform>();
        // These static events keep reaching the handlers while the object is inactive, so Show can
        // reactivate it. OnDestroy removes them, and the premium handler.
        AdsManager.OnBannerShowing += Show;
        AdsManager.OnBannerHiding += Hide;

        // Without an IAPManager at Start, premium changes are not followed.
        if (IAPManager.Instance != null)
        {
            IAPManager.Instance.onPremiumChanged += OnPremiumChanged;
        }
    }

    private void OnPremiumChanged()
    {
        RefreshPremiumState();
    }

    private void RefreshPremiumState()
    {
        // Hidden for premium players whenever premium status changes.
        gameObject.SetActive(!DalmevanSauce.IsPremium());
    }

    /// <summary>
    /// Hide banner
    /// </summary>
    private void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Show banner
    /// </summary>
    private void Show()
    {
        gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        AdsManager.OnBannerShowing -= Show;
        AdsManager.OnBannerHiding -= Hide;
        if (IAPManager.Instance != null)
        {
            IAPManager.Instance.onPremiumChanged -= OnPremiumChanged;
        }
    }

}
