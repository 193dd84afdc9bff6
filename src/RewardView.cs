/*
 * One popup reused for three outcomes. Each setter writes the title and description, toggles the
 * currency group and shows the view, and the continue button hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;

public class RewardView : View<RewardView> {

    public Text m_TitleText;
    public Text m_DescText;
    public GameObject m_CurrencyGo;
    public Image m_CurrencyImage;

    public void SetReward(int _Reward)
    {
        m_TitleText.text = "YOU RECEIVED";
        // The description holds just the amount, so a reward of 50 reads "50" next to the currency
        // icon.
        m_DescText.text = _Reward.ToString();
        m_CurrencyGo.SetActive(true);
        Show();
    }

    public void SetNoAds()
    {
        m_TitleText.text = "NO-ADS PURCHASED!";
        m_DescText.text = "OK";
        m_CurrencyGo.SetActive(false);
        Show();
    }

    public void SetFailed()
    {
        m_TitleText.text = "PURCHASE FAILED";
        m_DescText.text = "OK";
        m_CurrencyGo.SetActive(false);
        Show();
    }

    public void OnContinueButton()
    {
        Hide();
    }
}
