/*
 * Steers a player towards the ball: the delayer built from the caracs' reaction time sets the
 * direction in its callback, and every call returns the delayer's last stored direction.
 */
using UnityEngine;

public class StraightToBall : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;
    private UpdateDelayer m_Delayer;

    public StraightToBall(Player _Player, StraightToBallCaracs _Caracs)
    {
        m_Delayer = new(_Caracs.m_ReactionTime);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            m_Delayer.m_LastDirection = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, m_Ball.transform);
        });

        return m_Delayer.m_LastDirection;
    }
}
