/// <summary>
/// PhysicBody.IsStateStronger compares the underlying values, so a later member beats an earlier
/// one: a running or sprinting tackler beats a ball carrier, and a ball carrier beats a player
/// standing still.
/// </summary>
public enum MoveState
{
	Idle,
	Ragdoll,
	Bumped,
	BallHolder,
	Run,
	Sprint,
}
