using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guards an allied ball holder: keeps to the point of a circle around it that faces the opponent
/// nearest to it. Needs a non-null Ball.Holder.
/// </summary>
public class OrbitBallHolder : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;
    private List<Player> m_OpponentPlayers;
    private float m_ProtectionRadius;
    private UpdateDelayer m_Delayer;

    public OrbitBallHolder(Player _Player, List<Player> _OpponentPlayers)
    {
        m_Delayer = new(Constants.BehaviourState.OrbitingBallHolder.c_UpdateDelay);
        m_ProtectionRadius = Random.Range(Constants.BehaviourState.OrbitingBallHolder.c_ProtectionRadiusMin, Constants.BehaviourState.OrbitingBallHolder.c_ProtectionRadiusMax);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
        m_OpponentPlayers = _OpponentPlayers;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            Transform holder = m_Ball.Holder.transform;
            Player threat = BehaviourMethods.GetNearestFromTarget(m_OpponentPlayers, holder);
            Vector3 guardPoint = holder.position + (threat.transform.position - holder.position).Flat().normalized * m_ProtectionRadius;

            m_Delayer.m_LastDirection = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, guardPoint);
        });

        return m_Delayer.m_LastDirection;
    }
}
