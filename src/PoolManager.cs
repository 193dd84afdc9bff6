using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps instances of prefabs by key, made under this object by the pools' users; an inactive
/// instance is free.
/// </summary>
public class PoolManager : SingletonMB<PoolManager>
{
    private Dictionary<string, GameObject> m_Prefabs = new Dictionary<string, GameObject>();
    private Dictionary<string, List<GameObject>> m_Pools = new Dictionary<string, List<GameObject>>();

    public bool HasPool(string _Key)
    {
        return m_Pools.ContainsKey(_Key);
    }

    public void CreatePool(string _Key, GameObject _Prefab, int _Count)
    {
        m_Prefabs[_Key] = _Prefab;
        m_Pools[_Key] = new List<GameObject>(_Count);

        for (int i = 0; i < _Count; i++)
        {
            AddInstance(_Key).SetActive(false);
        }
    }

    /// <summary>
    /// An active instance; the pool grows when none is free.
    /// </summary>
    public GameObject GetInstance(string _Key)
    {
        GameObject lInstance = m_Pools[_Key].Find(x => !x.activeSelf);

        if (lInstance == null)
        {
            lInstance = AddInstance(_Key);
        }

        lInstance.SetActive(true);
        return lInstance;
    }

    /// <summary>
    /// Deactivates the instance and puts it back under this object. Freeing it twice is harmless.
    /// </summary>
    public void FreeInstance(string _Key, GameObject _Instance)
    {
        _Instance.SetActive(false);
        _Instance.transform.SetParent(transform);
    }

    private GameObject AddInstance(string _Key)
    {
        GameObject lInstance = Instantiate(m_Prefabs[_Key], transform);
        m_Pools[_Key].Add(lInstance);
        return lInstance;
    }
}
