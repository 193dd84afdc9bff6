/*
 * Two collision profiles. NeverSlowDownCollision only reacts for IA bodies on front-inferior,
 * equal-sprint, equal-run and back bumps, so Human and FakeHuman bodies keep their speed and state
 * there. StandardCollision adds nothing and uses every base reaction as is.
 */
using UnityEngine;

public class NeverSlowDownCollision : CollisionProfil
{
    public NeverSlowDownCollision ( PhysicBody _Body ) : base ( _Body ) { }

    public override void OnBumpFrontInferior(CollisionData _CollisionData, PlayerType _PlayerType)
    {
        if (_PlayerType == PlayerType.IA)
        {
            m_Body.BumpSpeed = m_Body.StrongBumpStrength;
            m_Body.State = MoveState.Ragdoll;
        }
        // The bump direction is still written for every type, even though only an IA body enters a
        // bump state.
        m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
    }

    public override void OnBumpFrontEqualSprint ( CollisionData _CollisionData, PlayerType _PlayerType )
    {
        if ( _PlayerType == PlayerType.IA )
        {
                // This IA reaction matches the base version; what differs is that the human cases
                // no longer lose 20% of their speed.
                m_Body.Speed = 0f;

                m_Body.State = _CollisionData.IsHumanCollision ? MoveState.Bumped : MoveState.Ragdoll;
                m_Body.BumpSpeed = m_Body.StrongBumpStrength;
                m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
        }
    }

    public override void OnBumpFrontEqualRun ( CollisionData _CollisionData, PlayerType _PlayerType )
    {
        if ( _PlayerType == PlayerType.IA )
        {
            m_Body.BumpSpeed = m_Body.LightBumpStrength;
            m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
            m_Body.State = MoveState.Bumped;
        }
    }
    /// <summary>
    /// Unlike the base, a human hit from behind keeps its state and gets no bump speed.
    /// </summary>
    public override void OnBumpBack ( CollisionData _CollisionData, PlayerType _PlayerType )
    {
        if ( _PlayerType == PlayerType.IA )
        {
            m_Body.BumpSpeed = m_Body.StrongBumpStrength;
            m_Body.State = MoveState.Ragdoll;
        }
        m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
    }
}

public class StandardCollision : CollisionProfil
{
    public StandardCollision ( PhysicBody _Body ) : base ( _Body ) { }
}
