using UnityEngine;

/// <summary>
/// Rushes to where the ball holder will be when this player reaches it, at the holder's current
/// heading and speed. Needs a non-null Ball.Holder.
/// </summary>
public class PredictRushBallHolder : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;
    private UpdateDelayer m_Delayer;

    public PredictRushBallHolder(Player _Player, PredictRushBallHolderCaracs _Caracs)
    {
        m_Delayer = new(_Caracs.m_ReactionTime);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            Vector3 holderPosition = m_Ball.Holder.transform.position;
            PhysicBody holderBody = m_Ball.Holder.m_MoveSystem.m_PhysicBody;
            float timeToReach = Mathf.Sqrt(m_Player.SqrDistanceFrom(holderPosition)) / m_Player.m_MoveSystem.m_PhysicBody.MaxSpeed;

            m_Delayer.m_LastDirection = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, holderPosition + holderBody.Direction * holderBody.Speed * timeToReach);
        });

        return m_Delayer.m_LastDirection;
    }
}
