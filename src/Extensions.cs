using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// The same vector on the ground plane (y zeroed).
    /// </summary>
    public static Vector3 Flat(this Vector3 _Vector)
    {
        _Vector.y = 0f;
        return _Vector;
    }

    public static T GetRandom<T>(this T[] _Array)
    {
        return _Array[Random.Range(0, _Array.Length)];
    }

    /// <summary>
    /// Shuffles the list in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this List<T> _List)
    {
        for (int i = _List.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T lTemp = _List[i];
            _List[i] = _List[j];
            _List[j] = lTemp;
        }
    }
}
