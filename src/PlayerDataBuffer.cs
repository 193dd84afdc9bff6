using UnityEngine;

/// <summary>
/// What one side of a collision was doing at the moment of contact.
/// </summary>
public struct PlayerDataBuffer
{
    public struct VelocityBuffer
    {
        /// <summary>
        /// The body's displacement for this step (PhysicBody.Velocity).
        /// </summary>
        public Vector3 Value;
        /// <summary>
        /// The body's heading.
        /// </summary>
        public Vector3 Direction;
    }

    public MoveState State;
    public VelocityBuffer Velocity;
    /// <summary>
    /// Moving towards the other body.
    /// </summary>
    public bool IsPlayerAttacking;
    public bool IsBallHolder;
}
