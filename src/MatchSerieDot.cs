/*
 * Draws one dot in a series of match results. Show picks a background sprite and text colour from
 * the display mode, toggles the success, defeat and cup icons, and writes a localized match label
 * only for a draw without a cup or when text is forced. For the latest entry, the icon's fill
 * animates from 0 to 1. Awake caches the starting width, which SetSize later uses as the base for
 * both sides. FadeSuccess relabels the dot and then drains the success icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class MatchSerieDot : MonoBehaviour
{
    public enum EDisplayMode
    {
        BLACK,
        YELLOW
    }

    public enum ESize
    {
        BIG,
        NORMAL
    }

    [Header("Base binds")]
    public Image m_Background = default;

    public TextMeshProUGUI m_CenterText = default;

    [Header("Colors Scheme Options")]
    public EDisplayMode m_VisualMode = default;

    /// <summary>
    /// Indexed by (int)m_VisualMode, so this array and m_TextColor each need an entry for BLACK at
    /// 0 and YELLOW at 1.
    /// </summary>
    public Sprite[] m_BackgroundSprite = default;
    public Color[] m_TextColor = default;

    [Header("Icons")]
    public GameObject m_Cup = default;

    public Image m_Validated = default;
    public Image m_Canceled = default;

    [Header("Text Options")]
    public string m_BaseText = default;

    public bool m_ForceText = default;

    private RectTransform m_Rect = default;

    /// <summary>
    /// Read in Awake, so SetSize called before Awake builds a zero-sized square.
    /// </summary>
    private float m_Size = default;

    public RectTransform RectTransform
    {
        get
        {
            if (m_Rect == null)
            {
                m_Rect = GetComponent<RectTransform>();
            }
            return m_Rect;
        }
    }

    private void Awake()
    {
        m_Size = RectTransform.sizeDelta.x;
    }

    public void Show(int _MatchNumber, MatchResult _Result, bool _Cup, bool _LatestEntry)
    {
        m_Background.sprite = m_BackgroundSprite[(int)m_VisualMode];

        if (m_CenterText != null)
        {
            m_CenterText.color = m_TextColor[(int)m_VisualMode];
        }
        m_Validated.gameObject.SetActive(_Result == MatchResult.Success);
        if (_Result == MatchResult.Success)
        {
            m_Validated.fillAmount = 1f;
        }
        m_Canceled.gameObject.SetActive(_Result == MatchResult.Defeat);

        if (m_Cup != null)
        {
            m_Cup.SetActive(_Cup);
        }

        // Example: a draw with no cup and _MatchNumber 3 shows the label with 3, while a success
        // or a defeat clears the text unless m_ForceText is set.
        if ((_Result == MatchResult.Draw && !_Cup) || m_ForceText)
        {
            SetText(_MatchNumber);
        }
        else if (m_CenterText != null)
        {
            m_CenterText.text = string.Empty;
        }

        gameObject.SetActive(true);

        if (_LatestEntry)
        {
            // Any result other than Success, Draw included, animates m_Canceled. The true flag
            // makes the tween ignore Time.timeScale, so it still plays while the game is paused.
            Image target = _Result == MatchResult.Success ? m_Validated : m_Canceled;
            target.fillAmount = 0f;
            target.DOFillAmount(1f, .2f).SetDelay(.3f).SetUpdate(UpdateType.Normal, true);
        }
    }

    public void SetText(int _MatchNumber)
    {
        if (m_CenterText != null)
        {
            // Zero or negative numbers clear the label instead of showing a number.
            if (_MatchNumber > 0)
            {
                m_CenterText.text = RunTimeLocalization.GetTranslation("Game_Match") + " " + _MatchNumber;
            }
            else
            {
                m_CenterText.text = string.Empty;
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void FadeSuccess(int _MatchNumber)
    {
        SetText(_MatchNumber);
        m_Validated.DOFillAmount(0f, .2f).SetDelay(.8f).SetUpdate(UpdateType.Normal, true);
    }

    public void SetSize(ESize _Size)
    {
        // Square built from the cached width. Example: a width of 40 gives 40x40 for NORMAL and
        // 64x64 for BIG.
        Vector2 size = new Vector2(m_Size, m_Size);
        if (_Size == ESize.BIG)
        {
            size *= 1.6f;
        }
        RectTransform.sizeDelta = size;
    }
}
