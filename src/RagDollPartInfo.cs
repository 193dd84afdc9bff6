using UnityEngine;

/// <summary>
/// A ragdoll part's body and the pose it had at Awake, which RagDoll.Reset restores.
/// </summary>
public struct RagDollPartInfo
{
    public Rigidbody RB;
    public Vector3 Position;
    public Quaternion Rotation;
}
