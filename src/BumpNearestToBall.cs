/*
 * Movement state that heads for the opponent nearest the ball, averaged with the separation
 * direction. It is recomputed through an UpdateDelayer built from the reaction time.
 */
using System.Collections.Generic;
using UnityEngine;

public class BumpNearestToBall : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;
    private List<Player> m_OpponentPlayers;
    private UpdateDelayer m_Delayer;

    public BumpNearestToBall(Player _Player, List<Player> _OpponentPlayers, BumpNearestToBallCaracs _Caracs)
    {
        m_Delayer = new (_Caracs.m_ReactionTime);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
        m_OpponentPlayers = _OpponentPlayers;
    }

    public override Vector2 DefineDirection()
    {
        // The direction only changes when the delayer runs this lambda; between runs the cached
        // m_LastDirection is returned unchanged.
        m_Delayer.Update(() =>
        {
            Player nearestPlayer = BehaviourMethods.GetNearestFromTarget(m_OpponentPlayers, m_Ball.transform);
            Vector2 separation = BehaviourMethods.SeparationDirection(m_Player);
            Vector2 towardsBall = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, nearestPlayer.transform);

            m_Delayer.m_LastDirection = BehaviourMethods.AverageDirection(towardsBall, separation);
        });

        return m_Delayer.m_LastDirection;
    }
}
