using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks elements with chance proportional to their weight. Elements stay in after a pick.
/// </summary>
public class WeightedRandomizer<T>
{
    private List<T> m_Elements = new List<T>();
    private List<int> m_Weights = new List<int>();
    private int m_TotalWeight;

    public void AddElement(T _Element, int _Weight)
    {
        m_Elements.Add(_Element);
        m_Weights.Add(_Weight);
        m_TotalWeight += _Weight;
    }

    /// <summary>
    /// Returns default when there is no element or no weight above zero.
    /// </summary>
    public T TakeOne()
    {
        int lRoll = Random.Range(0, m_TotalWeight);

        for (int i = 0; i < m_Elements.Count; i++)
        {
            lRoll -= m_Weights[i];
            if (lRoll < 0)
            {
                return m_Elements[i];
            }
        }

        return default;
    }
}
