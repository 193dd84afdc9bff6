/*
 * Spawns effect prefabs at a world position with no rotation, optionally under a parent, and
 * returns the new instance to the caller.
 */
using UnityEngine;

public class GameModeFx : SingletonMB<GameModeFx>
{
    public GameObject m_FxDiamondCollect;

    public GameObject FxDisplayer(GameObject _FxPrefab, Vector3 _Position, Transform _Parent)
    {
        return Instantiate(_FxPrefab, _Position, Quaternion.identity, _Parent);
    }

    public GameObject FxDisplayer(GameObject _FxPrefab, Vector3 _Position)
    {
        return Instantiate(_FxPrefab, _Position, Quaternion.identity);
    }

}
