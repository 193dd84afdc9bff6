using UnityEngine;

/// <summary>
/// Base of the pointer input components: reads the pointer and reports it, in the space that
/// m_PosType names, to a controller interface on the same GameObject.
/// </summary>
public abstract class InputController : MonoBehaviour
{
    public enum PositionType
    {
        SCREEN,
        SCREEN_PERCENT,
        WORLD,
    }

    [SerializeField]
    protected PositionType m_PosType;

    protected Camera m_Camera;

    protected virtual void Awake()
    {
        m_Camera = Camera.main;
    }

    /// <summary>
    /// Distance in front of the camera of this object's plane: the z that ScreenToWorldPoint takes
    /// to put a screen point at this object's depth.
    /// </summary>
    protected float GetDepth()
    {
        return Vector3.Dot(transform.position - m_Camera.transform.position, m_Camera.transform.forward);
    }
}
