using UnityEngine;

/// <summary>
/// Stays still: a zero direction stops the player.
/// </summary>
public class StandBy : BehaviourState
{
    public override Vector2 DefineDirection()
    {
        return Vector2.zero;
    }
}
