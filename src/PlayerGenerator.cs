/*
 * Turns inspector-set movement and behaviour data into characteristic ranges. Four data sets
 * (step, min, average and max) supply, field by field, the four bounds of each Carac. Awake
 * gathers these into a defensive list and an attacking list, both held by one CaracManager.
 * Movement stats count higher as stronger, while attacking reaction times count lower as stronger.
 */
using UnityEngine;

public class PlayerGenerator : MonoBehaviour
{
    /// <summary>
    /// Step size per stat; each field pairs with the same field in the min, average and max sets.
    /// </summary>
    [SerializeField]
    [Header("Step")]
    MovementCaracData m_StepMove;
    [SerializeField]
    BehaviourCaracsData m_StepBehaviour;

    /// <summary>
    /// Lower bound of each stat; Carac.Value returns it at difficulty 0 for stats where high is
    /// strong.
    /// </summary>
    [Header("Min")]
   [SerializeField]
    MovementCaracData m_MinMove;
   [SerializeField]
    BehaviourCaracsData m_MinBehaviour;

    [SerializeField]
    [Header("Average")]
    MovementCaracData m_AverageMove;
    [SerializeField]
    BehaviourCaracsData m_AverageBehaviour;

    /// <summary>
    /// Upper bound; returned at difficulty 1 when high is strong, at difficulty 0 otherwise.
    /// </summary>
    [SerializeField]
    [Header("Max")]
    MovementCaracData m_MaxMove;
    [SerializeField]
    BehaviourCaracsData m_MaxBehaviour;

    CaracManager m_CaracManager;

    /// <summary>
    /// Runs when Unity loads the component, so the manager exists before Start on this object.
    /// </summary>
    void Awake()
    {
        // Defence gets five entries and attack seven. Touchdown defence reaction time is in both,
        // strong when high in defence but strong when low in attack, so at difficulty .25 with
        // range 0.2–1 it yields 0.4 and 0.8.
        m_CaracManager = new CaracManager(
            new Carac[]
            {
                new Carac(m_MinMove.m_MaxSpeed,m_MaxMove.m_MaxSpeed,m_AverageMove.m_MaxSpeed,m_StepMove.m_MaxSpeed,true),
                new Carac(m_MinMove.m_AngularSpeedMin,m_MaxMove.m_AngularSpeedMin,m_AverageMove.m_AngularSpeedMin,m_StepMove.m_AngularSpeedMin,true),
                new Carac(m_MinMove.m_AngularSpeedMax,m_MaxMove.m_AngularSpeedMax,m_AverageMove.m_AngularSpeedMax,m_StepMove.m_AngularSpeedMax,true),
                new Carac(m_MinMove.m_Acceleration,m_MaxMove.m_Acceleration,m_AverageMove.m_Acceleration,m_StepMove.m_Acceleration,true),

                new Carac(m_MinBehaviour.m_DefendTouchDown.m_ReactionTime,m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime,m_AverageBehaviour.m_DefendTouchDown.m_ReactionTime,m_StepBehaviour.m_DefendTouchDown.m_ReactionTime,true),
            }
            ,
            new Carac[]
            {
                new Carac(m_MinMove.m_MaxSpeedWithBall,m_MaxMove.m_MaxSpeedWithBall,m_AverageMove.m_MaxSpeedWithBall,m_StepMove.m_MaxSpeedWithBall,true),
                new Carac(m_MinMove.m_AngularSpeedWithBall,m_MaxMove.m_AngularSpeedWithBall,m_AverageMove.m_AngularSpeedWithBall,m_StepMove.m_AngularSpeedWithBall,true),
                new Carac(m_MinMove.m_AccelerationWithBall,m_MaxMove.m_AccelerationWithBall,m_AverageMove.m_AccelerationWithBall,m_StepMove.m_AccelerationWithBall,true),

                new Carac(m_MinBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_MaxBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_AverageBehaviour.m_DodgeNearestToSelf.m_ReactionTime, m_StepBehaviour.m_DodgeNearestToSelf.m_ReactionTime,false),
                new Carac(m_MinBehaviour.m_BumpNearestToBall.m_ReactionTime, m_MaxBehaviour.m_BumpNearestToBall.m_ReactionTime, m_AverageBehaviour.m_BumpNearestToBall.m_ReactionTime, m_StepBehaviour.m_BumpNearestToBall.m_ReactionTime, false),
                new Carac(m_MinBehaviour.m_DefendTouchDown.m_ReactionTime, m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime, m_AverageBehaviour.m_DefendTouchDown.m_ReactionTime, m_StepBehaviour.m_DefendTouchDown.m_ReactionTime, false),

                new Carac(  m_MinBehaviour.m_StraightToBall.m_ReactionTime,  m_MaxBehaviour.m_StraightToBall.m_ReactionTime, m_AverageBehaviour.m_StraightToBall.m_ReactionTime,  m_StepBehaviour.m_StraightToBall.m_ReactionTime,false),
            }
            );

    }
}
