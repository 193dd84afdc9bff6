using UnityEngine;

/// <summary>
/// The steps PhysicBody runs each FixedUpdate, and the collision records it hands both bodies.
/// </summary>
public static class Physic
{
    /// <summary>
    /// Brings Speed towards DesiredSpeed (0 when no direction is desired) by Acceleration or
    /// Deceleration per second, lets the bump push fade at the Deceleration rate, then moves the
    /// body by its Velocity.
    /// </summary>
    public static void Move(PhysicBody _Body)
    {
        if (!_Body.MovementActive)
            return;

        float desiredSpeed = _Body.DesiredDirection == Vector3.zero ? 0f : _Body.DesiredSpeed;
        float rate = desiredSpeed > _Body.Speed ? _Body.Acceleration : _Body.Deceleration;

        _Body.Speed = Mathf.MoveTowards(_Body.Speed, desiredSpeed, rate * Time.deltaTime);
        _Body.BumpSpeed = Mathf.MoveTowards(_Body.BumpSpeed, 0f, _Body.Deceleration * Time.deltaTime);
        _Body.transform.position += _Body.Velocity;
    }

    /// <summary>
    /// Turns Direction about the vertical towards DesiredDirection at AngularSpeed degrees per
    /// second, and faces the body along it.
    /// </summary>
    public static void Rotate(PhysicBody _Body)
    {
        if (!_Body.RotationActive)
            return;

        Quaternion rotation = Quaternion.LookRotation(_Body.Direction);
        if (_Body.DesiredDirection != Vector3.zero)
            rotation = Quaternion.RotateTowards(rotation, Quaternion.LookRotation(_Body.DesiredDirection), _Body.AngularSpeed * Time.deltaTime);

        _Body.Direction = rotation * Vector3.forward;
        _Body.transform.rotation = rotation;
    }

    public static CollisionData CreateCollisionData(PhysicBody _Body, PhysicBody _Other, Vector3 _CollisionPoint, Vector3 _Velocity)
    {
        return new CollisionData
        {
            ThisPlayer = CreatePlayerDataBuffer(_Body, _Other),
            CollidedPlayer = CreatePlayerDataBuffer(_Other, _Body),
            VelocityPostCollision = _Velocity,
            CollisionPoint = _CollisionPoint,
            IsHumanCollision = _Body.Player.PlayerType == PlayerType.Human || _Other.Player.PlayerType == PlayerType.Human,
            IsAllyCollision = _Body.Player.Team == _Other.Player.Team,
        };
    }

    private static PlayerDataBuffer CreatePlayerDataBuffer(PhysicBody _Body, PhysicBody _Other)
    {
        Vector3 velocity = _Body.Velocity;

        return new PlayerDataBuffer
        {
            State = _Body.State,
            Velocity = new PlayerDataBuffer.VelocityBuffer { Value = velocity, Direction = _Body.Direction },
            IsPlayerAttacking = Vector3.Dot(velocity, _Other.transform.position - _Body.transform.position) > 0f,
            IsBallHolder = _Body.BallHolder,
        };
    }
}
