using UnityEngine;

[CreateAssetMenu(menuName = "Data/Camera", fileName = "CameraData")]
public class CameraData : ScriptableObject
{
    /// <summary>
    /// The camera's local position under its holder at kickoff.
    /// </summary>
    public Vector3 m_Position;
    /// <summary>
    /// Pitch of the camera, in degrees.
    /// </summary>
    public float m_VerticalRotation;
    /// <summary>
    /// Yaw of the holder, in degrees; zero or below lets the camera follow the player's direction.
    /// </summary>
    public float m_HorizontalRotation;
}
