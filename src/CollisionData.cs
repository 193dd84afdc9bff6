/*
 * Value struct holding both players' buffers, post-collision velocity, contact point and human or
 * ally flags; assigning it copies every field.
 */
using UnityEngine;

public struct CollisionData
{
	public PlayerDataBuffer ThisPlayer;
	public PlayerDataBuffer CollidedPlayer;
	public Vector3 VelocityPostCollision;
	public Vector3 CollisionPoint;
	public bool IsHumanCollision;
	public bool IsAllyCollision;
}
