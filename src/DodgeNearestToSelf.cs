/*
 * Runner state: when any opposing player is within the detection distance, it steers away from the
 * nearest one through an UpdateDelayer. Otherwise it heads straight for the nearest touchdown
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class DodgeNearestToSelf : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;
    private float m_SqDetectionDistance;
    private UpdateDelayer m_Delayer;

    public DodgeNearestToSelf(Player _Player, DodgeNearestToSelfCaracs _Caracs)
    {
        m_Delayer = new(_Caracs.m_ReactionTime);
        // Squared once here so the range test can compare squared distances; a distance of 10
        // becomes 100.
        m_SqDetectionDistance = Mathf.Pow(_Caracs.m_DetectionDistance,2);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        List<Player> inRangePlayers = BehaviourMethods.GetPlayersWithinDistanceFromTarget(m_Player.transform, m_SqDetectionDistance, m_Player.transform);
        inRangePlayers = BehaviourMethods.RemovePlayersFromTeam(m_Player.Team, inRangePlayers);

        // The range check runs on every call, so losing all threats switches to the touchdown run
        // at once, while the dodge direction only changes when the delayer runs.
        if (inRangePlayers.Count > 0)
        {
            m_Delayer.Update(() =>
            {
                Vector3 nearest = BehaviourMethods.GetNearestFromTarget(inRangePlayers, m_Player.transform).transform.position.Flat();
                m_Delayer.m_LastDirection = BehaviourMethods.PlayerAvoidTarget(m_Player, nearest);
            });
            return m_Delayer.m_LastDirection;
        }

        Vector3 nearestTouchdownPosition = BehaviourMethods.GetNearestTouchdownPosition(m_Player, m_Ball);

        return BehaviourMethods.PlayerMoveTowardsTarget(m_Player, nearestTouchdownPosition);
    }
}
