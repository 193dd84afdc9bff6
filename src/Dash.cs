/*
 * Provides a charge-and-release dash for a human player. Each frame with direction input fills a
 * gauge at 1.4 per second. When the input is released with the gauge full, speed is tripled for
 * the dash duration, and then a delayed ResetDash restores rotation and sets speed to half of max.
 * Every release empties the gauge. Any game phase change cancels a running dash and zeroes the
 * body's speed. The constructor subscribes all handlers, so the dash works as soon as it is built.
 */
using UnityEngine;

public class Dash
{
    /// <summary>
    /// Gauge units per second; filling from 0 to 1 takes about 0.71 s.
    /// </summary>
    private const float c_DashProgressSpeed = 1.4f;

    private bool m_IsDashReady;
    private bool m_IsDashing;

    private float m_DashProgress;
    private float m_DashDuration;

    private PhysicBody m_PhysicBody;
    private PlayerFxController m_FxController;
    private Controller m_Controller;
    private FSMManager m_FsmManager;
    private ActionDelay m_ActionDelay;

    private bool IsDashReady
    {
        get
        {
            return m_IsDashReady;
        }
        set
        {
            m_IsDashReady = value;
        }
    }

    private bool IsDashing
    {
        get
        {
            return m_IsDashing;
        }
        set
        {
            m_IsDashing = value;
        }
    }

    private float DashProgress
    {
        get
        {
            return m_DashProgress;
        }
        set
        {
            // Every write, resets included, is clamped to 0..1, then rechecked for readiness and
            // shown on the gauge.
            m_DashProgress = Mathf.Clamp01(value);
            CheckIfDashReady(m_DashProgress);
            m_FxController.DashJaugeDisplay(m_DashProgress);
        }
    }

    public Dash(PhysicBody _PhysicBody, PlayerFxController _FxController, Controller _Controller, float _DashDuration)
    {
        m_PhysicBody = _PhysicBody;
        m_DashDuration = _DashDuration;
        m_FxController = _FxController;
        m_Controller = _Controller;

        m_FsmManager = SingletonMB<FSMManager>.Instance;

        m_Controller.OnInputUp += OnInputUp;
        m_Controller.OnDirectionReceived += OnDirectionReceived;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        InitializeDash();
    }

    private void CheckIfDashReady(float _CurrentProgress)
    {
        bool _IsDashReady = _CurrentProgress >= 1 && !IsDashing;

        // Once ready, this early return keeps the flag true through gauge resets, so only
        // ResetDash or InitializeDash clear it.
        if (IsDashReady)
            return;

        if (_IsDashReady)
        {
            // The effect and haptic pulse fire once, on the frame the gauge becomes ready.
            m_FxController.DashReadyAnimation();
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium);
        }
        IsDashReady = _IsDashReady;
    }

    private void OnDirectionReceived(Vector2 _Direction)
    {
        // The gauge does not fill while a dash runs.
        if (IsDashing)
            return;

        DashProgress += c_DashProgressSpeed * Time.deltaTime;
    }

    private void OnInputUp(Vector2 _ScreenPosition)
    {
        // Releasing while ready starts a dash, and the gauge is emptied either way.
        if (IsDashReady && !IsDashing)
            ActiveDash();
        ResetProgress();
    }

    private void ActiveDash()
    {
        m_PhysicBody.RotationActive = false;
        IsDashing = true;
        // Triples the current speed, so 8 becomes 24.
        m_PhysicBody.Speed = m_PhysicBody.Speed * 3;

        // The handle is kept so that SkipDash can end the delay early.
        m_ActionDelay = SingletonMB<ActionDelayManager>.Instance.DelayAction(m_DashDuration, ResetDash, false);
    }

    private void ResetProgress()
    {
        DashProgress = 0f;
    }

    private void SkipDash()
    {
        if (m_ActionDelay)
            m_ActionDelay.SkipDelayer();
    }

    private void ResetDash()
    {
        m_PhysicBody.RotationActive = true;
        // The dash ends at half of max speed, so a MaxSpeed of 10 leaves 5.
        m_PhysicBody.Speed = m_PhysicBody.MaxSpeed * 0.5f;

        IsDashing = false;
        ResetProgress();
        // Cleared directly because CheckIfDashReady returns early while the flag is still true.
        IsDashReady = false;
    }

    private void InitializeDash()
    {
        // A running dash ends now, so its delayed reset cannot move the body after this one.
        SkipDash();
        // A phase change leaves the body at rest with an empty gauge.
        m_PhysicBody.Speed = 0f;
        IsDashing = false;
        ResetProgress();
        IsDashReady = false;
    }
}
