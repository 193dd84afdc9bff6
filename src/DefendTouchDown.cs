/*
 * Defensive state that follows the ball sideways while staying between it and one end of the
 * pitch: the negative-z end for team A and the positive-z end for team B. Both offsets are
 * randomised per instance, and updates go through an UpdateDelayer.
 */
using UnityEngine;

public class DefendTouchDown : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;
    private float m_BallOffset = 50f;
    private float m_TouchDownOffset = 150f;

    private UpdateDelayer m_Delayer;

    public DefendTouchDown(Player _Player, DefendTouchDownCarac _Caracs)
    {
        m_Delayer = new(_Caracs.m_ReactionTime);

        float minBallOffSet = _Caracs.m_BallOffSetMin;
        float maxBallOffSet = _Caracs.m_BallOffSetMax;

        float minTouchDownOffset = _Caracs.m_TouchDownOffsetMin;
        float maxTouchDownOffset = _Caracs.m_TouchDownOffsetMax;

        m_BallOffset = Random.Range(minBallOffSet, maxBallOffSet); 
        m_TouchDownOffset = Random.Range(minTouchDownOffset, maxTouchDownOffset);

        m_Player = _Player;
        m_Ball = SingletonMB<Ball>.Instance;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            Vector2 playerPosition = new Vector2(m_Player.transform.position.x, m_Player.transform.position.z);
            Vector2 directionToBall = (new Vector2(m_Ball.transform.position.x, m_Ball.transform.position.z) - playerPosition);
            directionToBall.Normalize();

            // x always follows the ball. y follows the ball only near the end line, is forced back
            // toward the end when the player is on the ball's far side, and otherwise keeps its
            // previous value, so the result is not normalized.
            if (IsCloseToTouchdown(m_Player.Team))
            {
                m_Delayer.m_LastDirection.y = directionToBall.y;
            }

            else if (!IsBetweenBallAndTouchdown(m_Player.Team))
            {
                // For example, with team A, the ball at z 100 and a ball offset of 50: a player at
                // z 200 is not below 50, so y becomes -1; a player at z 0 is below it, so y is
                // kept.
                m_Delayer.m_LastDirection.y = m_Player.Team == Team.A ? -1 : 1;
            }

            m_Delayer.m_LastDirection.x = directionToBall.x;
        });

        return m_Delayer.m_LastDirection;
    }

    private bool IsCloseToTouchdown(Team _Team)
    {
        if (_Team == Team.A)
        {
            // Team A's end is at -m_PitchSizeZ; with a pitch size of 500 and an offset of 150, a
            // player counts as close below z -350.
            return m_Player.transform.position.z < (-m_Ball.m_PitchSizeZ + m_TouchDownOffset);
        }
        else
        {
            return m_Player.transform.position.z > (m_Ball.m_PitchSizeZ - m_TouchDownOffset);
        }
    }

    private bool IsBetweenBallAndTouchdown(Team _Team)
    {
        if (Team.A == _Team)
        {
            return m_Player.transform.position.z < m_Ball.transform.position.z - m_BallOffset;
        }
        else
        {
            return m_Player.transform.position.z > m_Ball.transform.position.z + m_BallOffset;
        }
    }
}
