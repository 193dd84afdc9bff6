using UnityEngine;

/// <summary>
/// Runs straight for the goal line the player's team attacks.
/// </summary>
public class StraightToTouchdown : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;

    public StraightToTouchdown(Player _Player)
    {
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    public override Vector2 DefineDirection()
    {
        return BehaviourMethods.PlayerMoveTowardsTarget(m_Player, BehaviourMethods.GetNearestTouchdownPosition(m_Player, m_Ball));
    }
}
