using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the last position that each mapped object reported, to answer which ones are near a
/// point.
/// </summary>
public class MapManager : SingletonMB<MapManager>
{
    private Dictionary<GameObject, Vector3> m_Entities = new Dictionary<GameObject, Vector3>();

    public void SetEntity(GameObject _Entity, Vector3 _Position)
    {
        m_Entities[_Entity] = _Position;
    }

    public void RemoveEntity(GameObject _Entity)
    {
        m_Entities.Remove(_Entity);
    }

    /// <summary>
    /// Whether another entity than _Self is within the squared radius of the position.
    /// </summary>
    public bool IsEntityPresent(GameObject _Self, Vector3 _Position, float _SqrRadius)
    {
        foreach (KeyValuePair<GameObject, Vector3> lEntity in m_Entities)
        {
            if (IsOtherInRange(lEntity, _Self, _Position, _SqrRadius))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Fills _Buffer with the other entities within the squared radius of the position, nearest
    /// first.
    /// </summary>
    public void FindEntities(GameObject _Self, Vector3 _Position, float _SqrRadius, ref List<GameObject> _Buffer)
    {
        _Buffer.Clear();

        foreach (KeyValuePair<GameObject, Vector3> lEntity in m_Entities)
        {
            if (IsOtherInRange(lEntity, _Self, _Position, _SqrRadius))
            {
                _Buffer.Add(lEntity.Key);
            }
        }

        _Buffer.Sort((a, b) => (m_Entities[a] - _Position).sqrMagnitude.CompareTo((m_Entities[b] - _Position).sqrMagnitude));
    }

    private bool IsOtherInRange(KeyValuePair<GameObject, Vector3> _Entity, GameObject _Self, Vector3 _Position, float _SqrRadius)
    {
        return _Entity.Key != _Self && (_Entity.Value - _Position).sqrMagnitude <= _SqrRadius;
    }
}
