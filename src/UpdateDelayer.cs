/*
 * Limits how often an action runs: Update calls the callback at most once per delay window,
 * measured with Time.time.
 */
using UnityEngine;

public class UpdateDelayer
{
    public Vector2 m_LastDirection;
    
    private readonly float m_UpdateDelay;
    private float m_LastUpdateTime;

    /// <summary>
    /// The check uses strict greater-than. With a delay of 0.5 and the last run at 2.0, a call at
    /// 2.5 is skipped and a call at 2.51 runs.
    /// </summary>
    private bool IsUpdateReady => Time.time - m_LastUpdateTime > m_UpdateDelay;

    public UpdateDelayer()
    {
        m_UpdateDelay = 0.5f;
    }

    public UpdateDelayer(float _UpdateDelay)
    {
        m_LastDirection = Vector2.zero;
        m_UpdateDelay = _UpdateDelay;
    }

    public void Update(System.Action _Action)
    {
        if (!IsUpdateReady)
            return;

        m_LastUpdateTime = Time.time;
        _Action.Invoke();
    }
}
