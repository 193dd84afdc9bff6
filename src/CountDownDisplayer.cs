/*
 * Shows the match countdown on the attached TextMeshPro label and adds a leading "+" during golden
 * goal. Activation shows the label, subscribes to the game manager's countdown event and refreshes
 * at once. Deactivation hides the label and unsubscribes, so countdown updates reach the label
 * only while it is active.
 */
using Managers;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class CountDownDisplayer : DataDisplayer
{
    private TextMeshProUGUI m_CountDownText;

    private GameManager m_GameManager;

    private GameManager GameManager
    {
        get
        {
            if (m_GameManager == null)
                return m_GameManager = GameManager.Instance;
            else
                return m_GameManager;
        }
    }

    void Awake()
    {
        m_CountDownText = GetComponent<TextMeshProUGUI>();
    }

    public void DisplayTimeLeft(int _Time)
    {
        string timer = "";
        if (!m_CountDownText)
            return;

        // The "+" prefix marks golden-goal time; for example, a golden-goal value shows as "+"
        // followed by Timer.SecondsToMinutes's text.
        timer = (GameManager.IsGoldenGoal()) ? "+":"" ;
        timer += Timer.SecondsToMinutes(_Time);
        m_CountDownText.text = timer;
    }

    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive))
            return;

        base.Active(_IsActive);
        m_CountDownText.gameObject.SetActive(_IsActive);
        
        if (_IsActive)
        {
            GameManager.OnCountDownModified += OnCountDownModified;
            Refresh();
        }
        else
        {
            GameManager.OnCountDownModified -= OnCountDownModified;
        }
    }

    private void OnCountDownModified(int _TimeLeft)
    {
        DisplayTimeLeft(_TimeLeft);
    }

    public override void Reset()
    {
        DisplayTimeLeft(0);
    }

    public override void Refresh()
    {
        // When Active calls this, the GameManager property on the previous line has already filled
        // the backing field read here.
        DisplayTimeLeft(m_GameManager.TimeLeft);
    }
}
