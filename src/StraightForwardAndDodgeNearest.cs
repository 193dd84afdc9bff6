using UnityEngine;

/// <summary>
/// Runs straight towards the goal line its team attacks, and away from the target player (the
/// user) while the target is within the detection distance.
/// </summary>
public class StraightForwardAndDodgeNearest : BehaviourState
{
    private Player m_Player;
    private Player m_Target;
    private float m_SqDetectionDistance;
    private UpdateDelayer m_Delayer;

    public StraightForwardAndDodgeNearest(Player _Player, Player _Target, DodgeNearestToSelfCaracs _Caracs)
    {
        m_Delayer = new(_Caracs.m_ReactionTime);
        m_SqDetectionDistance = Mathf.Pow(_Caracs.m_DetectionDistance, 2);
        m_Player = _Player;
        m_Target = _Target;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            m_Delayer.m_LastDirection = m_Player.SqrDistanceFrom(m_Target.transform) < m_SqDetectionDistance
                ? BehaviourMethods.PlayerAvoidTarget(m_Player, m_Target.transform.position)
                : (m_Player.Team == Team.A ? Vector2.up : Vector2.down);
        });

        return m_Delayer.m_LastDirection;
    }
}
