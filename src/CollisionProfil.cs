/*
 * Defines a body's default reactions to each kind of collision. A caller picks the method that
 * matches the case: a frontal bump where the other is superior, equal while sprinting or running,
 * or inferior; a bump from behind; or a bump on the ball holder. Each method receives the player
 * type and writes the body's speed, bump speed, bump direction and movement state. IA bodies are
 * stopped or ragdolled, while Human and FakeHuman bodies mostly get lighter bumps or a slowdown.
 * Several hooks are empty so subclasses can override only the cases they need.
 */
using UnityEngine;

public abstract class CollisionProfil
{
    /// <summary>
    /// The body whose values every reaction writes; it is fixed at construction.
    /// </summary>
    protected PhysicBody m_Body;

    public CollisionProfil(PhysicBody _Body)
    {
        m_Body = _Body;
    }

    public virtual void OnBumpFromAnyDirection(CollisionData _CollisionData, PlayerType _PlayerType) { }

    public virtual void OnBumpSuccess(CollisionData _CollisionData, TackleResult _Result, PlayerType _PlayerType) { }

    public virtual void OnBumpFrontSuperior(CollisionData _CollisionData, PlayerType _PlayerType)
    {
        switch (_PlayerType)
        {
            case PlayerType.IA:
                {
                    // An IA body stops and is pushed along the other player's movement direction
                    // with the light bump strength.
                    m_Body.Speed = 0;

                    m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Direction;
                    m_Body.BumpSpeed = m_Body.LightBumpStrength;

                    m_Body.State = MoveState.Bumped;
                    break;
                }

            case PlayerType.Human:
                {
                    // Human and FakeHuman bodies keep their current speed in this case.
                    m_Body.Speed = m_Body.Speed;
                    break;
                }
            case PlayerType.FakeHuman:
                {
                    m_Body.Speed = m_Body.Speed;
                    break;
                }
        }
    }

    public virtual void OnBumpFrontEqualSprint(CollisionData _CollisionData, PlayerType _PlayerType)
    {
        switch (_PlayerType)
        {
            case PlayerType.Human:
                {
                    // Humans lose 20% of their speed, so 10 becomes 8.
                    m_Body.Speed *= 0.8f;
                    break;
                }

            case PlayerType.FakeHuman:
                {
                    m_Body.Speed *= 0.8f;
                    break;
                }
            case PlayerType.IA:
                {
                    m_Body.Speed = 0f;

                    // Against a human, an IA is only bumped; against anyone else, it ragdolls.
                    m_Body.State = _CollisionData.IsHumanCollision ? MoveState.Bumped : MoveState.Ragdoll;
                    m_Body.BumpSpeed = m_Body.StrongBumpStrength;
                    m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
                    break;
                }
        }
    }

    public virtual void OnBumpDraw(CollisionData _CollisionData, PlayerType _PlayerType) { }

    public virtual void OnBumpFrontEqualRun(CollisionData _CollisionData, PlayerType _PlayerType)
    {
        // No switch here, so every player type gets the same light bump.
        m_Body.BumpSpeed = m_Body.LightBumpStrength;
        m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;

        m_Body.State = MoveState.Bumped;
    }

    public virtual void OnBumpFailure(CollisionData _CollisionData, PlayerType _PlayerType) { }

    public virtual void OnBumpFrontInferior(CollisionData _CollisionData, PlayerType _PlayerType)
    {
        switch (_PlayerType)
        {
            case PlayerType.IA:
                m_Body.BumpSpeed = m_Body.StrongBumpStrength;
                m_Body.State = MoveState.Ragdoll;
                break;

            case PlayerType.Human:
                m_Body.BumpSpeed = m_Body.LightBumpStrength;
                m_Body.State = MoveState.Bumped;
                break;
            case PlayerType.FakeHuman:
                m_Body.BumpSpeed = m_Body.LightBumpStrength;
                m_Body.State = MoveState.Bumped;
                break;
        }
        // The direction is set after the switch, so it applies to every player type.
        m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
    }

    public virtual void OnBumpBack(CollisionData _CollisionData, PlayerType _PlayerType)
    {
        switch (_PlayerType)
        {
            case PlayerType.IA:
                m_Body.BumpSpeed = m_Body.StrongBumpStrength;
                m_Body.State = MoveState.Ragdoll;
                break;

            case PlayerType.Human:
                m_Body.BumpSpeed = m_Body.LightBumpStrength;
                m_Body.State = MoveState.Bumped;
                break;
            case PlayerType.FakeHuman:
                m_Body.BumpSpeed = m_Body.LightBumpStrength;
                m_Body.State = MoveState.Bumped;
                break;
        }
        m_Body.BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
    }

    public virtual void OnBumpAlly(CollisionData _CollisionData, PlayerType _PlayerType) {}

    /// <summary>
    /// Only Human and FakeHuman interceptors take the ball; for any other type, nothing changes.
    /// </summary>
    public virtual void OnBumpBallHolder(CollisionData _CollisionData, Player _Interceptor, Ball _Ball)
    {
        switch (_Interceptor.PlayerType)
        {
            case PlayerType.Human:
                _Ball.Holder = _Interceptor;
                m_Body.State = MoveState.BallHolder;
                break;

            case PlayerType.FakeHuman:
                _Ball.Holder = _Interceptor;
                m_Body.State = MoveState.BallHolder;
                break;
        }
    }
}
