using System;

/// <summary>
/// Tackle push given to a body that loses a clash: light when bumped, strong when sent into ragdoll.
/// </summary>
[Serializable]
public struct BumpCaracData
{
    public float m_LightBumpStrength;
    public float m_StrongBumpStrength;
}

/// <summary>
/// Speeds in units per second, accelerations in units per second squared, angular speeds in
/// degrees per second. The WithBall values apply while carrying the ball.
/// </summary>
[Serializable]
public struct MovementCaracData
{
    public float m_MaxSpeed;
    public float m_MaxSpeedWithBall;
    public float m_Acceleration;
    public float m_AccelerationWithBall;
    public float m_Deceleration;
    public float m_AngularSpeedMin;
    public float m_AngularSpeedMax;
    public float m_AngularSpeedWithBall;
}

/// <summary>
/// Seconds spent in each temporary state.
/// </summary>
[Serializable]
public struct StateDurationData
{
    public float m_RagDollDuration;
    public float m_BumpDuration;
    public float m_DashDuration;
}

/// <summary>
/// Speeds above which AnimatorController leaves Idle for Run, and Run for Sprint.
/// </summary>
[Serializable]
public struct StateTransitionData
{
    public float m_IdleSpeed;
    public float m_SprintSpeed;
}

[Serializable]
public struct BoosterData
{
    public float m_Speed;
    public bool m_IsBoostActive;
}
