/*
 * Fills a rank panel from RankingManager's current rank: localized name with division, banner
 * color, icon sprite, an xp fraction and a progress slider. The manager is cached in Awake, so
 * DisplayRank must not run before this object's Awake. Nothing updates on its own; callers must
 * invoke DisplayRank.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingProgress : MonoBehaviour
{
    [SerializeField] private Image m_Icon = default;
    [SerializeField] private Image m_Banner = default;
    [SerializeField] private Slider m_ProgressBar = default;
    
    [SerializeField] private Text m_XpText = default;
    [SerializeField] private Text m_RankText = default;
    
    private RankingManager m_RankingManager = default;

    private void Awake()
    {
        m_RankingManager = SingletonMB<RankingManager>.Instance;
    }

    public void DisplayRank()
    {
        RankingInfo lCurrent = m_RankingManager.CurrentRank();
        string lRankName = $"{RunTimeLocalization.GetRank(lCurrent.RankStep)} {lCurrent.RankDivision}";

        m_RankText.text = lRankName;
        m_Banner.color = lCurrent.RankColor;
        m_Icon.sprite = lCurrent.SpriteRank;
        // Current over target, so 40 xp toward 100 reads 40/100.
        m_XpText.text = $"{lCurrent.Xp}/{lCurrent.XpToReach}";
        m_ProgressBar.value = lCurrent.Progress;
    }
}
