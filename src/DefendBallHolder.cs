/*
 * Movement state that escorts the ball carrier. Inside a per-instance radius around the ball it
 * runs along the carrier's facing; otherwise it heads for a point ahead of the carrier. Either
 * direction is averaged with the separation direction.
 */
using UnityEngine;

public class DefendBallHolder : BehaviourState
{
    private Player m_Player;
    private Ball m_Ball;
    private float m_ProtectionRadius = 50f;
    private float m_ProtectionForward = 50f;
    
    public DefendBallHolder (Player _Player)
    {
        m_ProtectionForward = Constants.BehaviourState.DefendBallHolder.c_ProtectionForward;

        // The radius is drawn once per instance between the two constants, so different players
        // switch behaviour at different distances.
        m_ProtectionRadius = Random.Range(Constants.BehaviourState.DefendBallHolder.c_ProtectionRadiusMin, Constants.BehaviourState.DefendBallHolder.c_ProtectionRadiusMax);

        m_Player = _Player;
        m_Ball = SingletonMB<Ball>.Instance;
    }

    public override Vector2 DefineDirection()
    {
        Vector2 holderForwardDirection = Vector2.zero;
        Vector3 ballPos = m_Ball.transform.position;
        Vector3 playerPos = m_Player.transform.position;
        Vector3 holderForward = m_Ball.Holder.transform.forward;

        if(Vector3.Distance(playerPos, ballPos) < m_ProtectionRadius)
        {
            holderForwardDirection.x = holderForward.x;
            holderForwardDirection.y = holderForward.z;
        }
        else
        {
            // For example, with the ball at the origin, the carrier facing +z, a forward distance
            // of 50 and the player at (30,0,0), the offset is (-30,0,50). Taking x and z and
            // normalizing gives about (-0.51,0.86).
            Vector3 pointAheadHolder = (ballPos + holderForward * m_ProtectionForward - playerPos).normalized;
            holderForwardDirection.x = pointAheadHolder.x;
            holderForwardDirection.y = pointAheadHolder.z;
        }

        Vector2 separationDirection = BehaviourMethods.SeparationDirection(m_Player);

        return BehaviourMethods.AverageDirection(separationDirection, holderForwardDirection);
    }
}
