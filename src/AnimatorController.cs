/*
 * Each frame of the kickoff phase, this picks the character's animation from its physic body's
 * movement state and speed, then writes a matching movement state back to the body. Initialize
 * must run before the first Update, because Update reads the FSM manager, the body and the
 * transition thresholds it stores. Every kickoff frame also raises OnOverSpeed with whether the
 * body exceeds its overall max speed. When DanceOnIdle is set, it times how long the body stays
 * idle and switches to a celebration after c_DanceStartDuration seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimatorController : MonoBehaviour
{
    public const float c_DanceStartDuration = 2.5f;

    /// <summary>
    /// A no-op default lets DefineAnimation invoke the event each frame without checking for
    /// subscribers.
    /// </summary>
    public UnityAction<bool> OnOverSpeed = _IsActive => { };

    private CharacterSkinController m_SkinController;
    private PhysicBody m_PhysicBody;

    private FSMManager m_FsmManager;
    /// <summary>
    /// Seconds of continuous idling; it only grows or resets while DanceOnIdle is true.
    /// </summary>
    private float m_IdleDuration;
    private StateTransitionData m_StateTransitionData;

    public bool DanceOnIdle { get; set; } = false;

    public void Initialize(StateTransitionData _StateTransitionData)
    {
        m_StateTransitionData = _StateTransitionData;

        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_SkinController = GetComponentInChildren<CharacterSkinController>();
        m_PhysicBody = GetComponent<PhysicBody>();

        m_IdleDuration = 0f;
    }

    void Update()
    {
        // Outside kickoff nothing runs, so the overspeed event, the state write-back and the idle
        // timer all pause.
        if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
            return;

        DefineAnimation();
    }

    private void DefineAnimation()
    {
        // The 0.1 margin absorbs tiny excess: with OverallMaxSpeed 10, speed 10.05 gives false and
        // 10.2 gives true.
        bool _IsOverspeeded = m_PhysicBody.Speed > m_PhysicBody.OverallMaxSpeed + 0.1f;
        OnOverSpeed(_IsOverspeeded);

        switch (m_PhysicBody.State)
        {
            // A ragdolled body keeps its state and gets no new animation.
            case MoveState.Ragdoll:
                return;
            // A bumped body plays the hit animation but its state is left for the bump logic to
            // change.
            case MoveState.Bumped:
                {
                    SetAnimationTo("Hit");
                    break;
                }

            default:
                {
                    bool _HasBall = m_PhysicBody.BallHolder;
                    bool _IsIdling = m_PhysicBody.Speed <= m_StateTransitionData.m_IdleSpeed;
                    bool _IsRunning = m_PhysicBody.Speed > m_StateTransitionData.m_IdleSpeed;
                    // A ball holder never sprints, so above sprint speed it falls to the running
                    // branch with the ball animation.
                    bool _IsSprinting = m_PhysicBody.Speed > m_StateTransitionData.m_SprintSpeed && !_HasBall;

                    MoveState _NewState = MoveState.Idle;

                    if (_IsSprinting)
                    {
                        SetAnimationTo("Sprinting");
                        _NewState = MoveState.Sprint;
                    }
                    else if (_IsRunning)
                    {
                        SetAnimationTo(_HasBall ? "RunningBall" : "Running");
                        _NewState = _HasBall ? MoveState.BallHolder : MoveState.Run;
                    }
                    else
                    {
                        // The timer holds the previous frames' total, so with a 0.02 s frame the
                        // dance starts once 125 idle frames have passed.
                        if (m_IdleDuration >= c_DanceStartDuration && DanceOnIdle)
                        {
                            SetAnimationToCelebration();
                        }
                        else
                        {
                            SetAnimationTo("Idle");
                        }
                        // Standing still with the ball keeps the BallHolder state, so Idle is only
                        // written for a body without the ball.
                        _NewState = _HasBall ? MoveState.BallHolder : MoveState.Idle;
                    }
                    m_PhysicBody.State = _NewState;

                    if (DanceOnIdle)
                        m_IdleDuration = _IsIdling ? m_IdleDuration + Time.deltaTime : 0f;
                    break;
                };
        }
    }

    private void SetAnimationTo(string _AnimationName)
    {
        // With the skin object inactive, no animation is requested.
        if (!m_SkinController.m_CharacterSkin.gameObject.activeSelf)
            return;
        m_SkinController.m_CharacterSkin.PlayAnimation(_AnimationName, 1f);
    }

    private void SetAnimationToCelebration()
    {
        if (!m_SkinController.m_CharacterSkin.gameObject.activeSelf)
            return;
        m_SkinController.m_CharacterSkin.PlayPlayerCelebration();
    }
}
