using UnityEngine;

/// <summary>
/// A ragdoll part's body and the local pose it had at Awake, which RagDoll.Reset restores.
/// </summary>
public struct RagDollPartInfo
{
    public Rigidbody RB;
    public Vector3 Position;
    public Quaternion Rotation;
}
