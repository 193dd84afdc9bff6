/*
 * Describes one tunable characteristic by its bounds and maps a difficulty onto the span between
 * minimum and maximum.
 */
using UnityEngine;

public class Carac
{
    float m_Min;
    float m_Max;
    float m_Average;
    float m_Step;
    bool m_IsHighValueStrong;

    public Carac(float _Min, float _Max, float _Average, float _Step, bool _IsHighValueStrong)
    {
        m_Min = _Min;
        m_Max = _Max;
        m_Average = _Average;
        m_Step = _Step;
        m_IsHighValueStrong = _IsHighValueStrong;
    }

    /// <summary>
    /// Linear: min 2, max 6, difficulty .25 gives 3, or 5 when low values are strong; inputs
    /// outside 0–1 extrapolate.
    /// </summary>
    public float Value(float _Difficulty = .5f)
    {
        if (m_IsHighValueStrong)
            return (m_Max - m_Min) * (_Difficulty) + m_Min;
        else
            return (m_Max - m_Min) * (1 - _Difficulty) + m_Min;
    }
}
