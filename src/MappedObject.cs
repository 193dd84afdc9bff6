using UnityEngine;

/// <summary>
/// An object whose position MapManager knows, so that others can find it nearby.
/// </summary>
public class MappedObject : MonoBehaviour
{
    protected Transform m_Transform;
    private MapManager m_MapManager;

    protected virtual void Awake()
    {
        m_Transform = transform;
        m_MapManager = MapManager.Instance;
    }

    protected void RegisterMap()
    {
        m_MapManager.SetEntity(gameObject, m_Transform.position);
    }

    protected void UpdateMap()
    {
        m_MapManager.SetEntity(gameObject, m_Transform.position);
    }

    protected void UnregisterMap()
    {
        m_MapManager.RemoveEntity(gameObject);
    }
}
