/*
 * Shows the button through its canvas group only if a rewarded video is available when it is
 * enabled. It runs a ten-second countdown that drains the outline fill from 1 to 0 in unscaled
 * time. Regaining app focus restarts the countdown, and each start stops any running countdown
 * first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RVButton : MonoBehaviour
{
    public Image m_Outline = default;

    private Coroutine m_CountdownCo = default;
    private Button m_Button = default;

    public CanvasGroup m_CanvasGroup = default;

    private void Awake()
    {
        m_Button = GetComponentInChildren<Button>(true);
    }

    private void OnEnable()
    {
        bool RVAvailability = DalmevanSauce.IsRewardedVideoAvailable();

        m_CanvasGroup.interactable = RVAvailability;
        // Alpha 0 with no interaction hides the button but keeps the object active, so the
        // countdown coroutine can still run.
        m_CanvasGroup.alpha = RVAvailability ? 1 : 0;
    }

    public void StopCountdownAnimation()
    {
        if (m_CountdownCo == null) { return; }

        StopCoroutine(m_CountdownCo);
        m_Outline.fillAmount = 0;
    }

    public void StartCountDownAnimation()
    {
        m_Outline.fillAmount = 1;

        if (m_CountdownCo != null)
        {
            StopCoroutine(m_CountdownCo);
        }

        m_CountdownCo = StartCoroutine(CountdownAnimation(10f));
    }

    private void OnApplicationFocus(bool _FocusStatus)
    {
        if (_FocusStatus) { StartCountDownAnimation(); }
    }

    private IEnumerator CountdownAnimation(float _Duration)
    {
        float time = 0f;
        while (time < _Duration)
        {
            // Example: after 2.5 s of 10 the fill is 0.75. The line after the loop snaps it to 0,
            // because the last frame inside the loop leaves a value above 0.
            m_Outline.fillAmount = 1f - (time / _Duration);
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        m_Outline.fillAmount = 0f;
    }
}
