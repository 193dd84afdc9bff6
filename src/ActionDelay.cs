using System;
using UnityEngine;

/// <summary>
/// Runs its action once after a delay in real seconds, so slow motion and pause don't stretch it,
/// then destroys its GameObject. A skippable one runs at the next tap.
/// </summary>
public class ActionDelay : MonoBehaviour
{
    private Action m_Action;
    private float m_TimeLeft;
    private bool m_IsSkippable;

    public void DelayAction(float _Delay, Action _Action, bool _IsSkippable)
    {
        m_Action = _Action;
        m_TimeLeft = _Delay;
        m_IsSkippable = _IsSkippable;
    }

    private void Update()
    {
        m_TimeLeft -= Time.unscaledDeltaTime;

        if (m_TimeLeft <= 0f || (m_IsSkippable && Input.GetMouseButtonDown(0)))
        {
            SkipDelayer();
        }
    }

    /// <summary>
    /// Runs the action now. Later calls do nothing, so the action runs only once.
    /// </summary>
    public void SkipDelayer()
    {
        if (m_Action == null)
            return;

        Action lAction = m_Action;
        m_Action = null;
        Destroy(gameObject);
        lAction();
    }
}
