using UnityEngine;

[CreateAssetMenu(menuName = "Data/LevelDesign/SpeedUpPattern", fileName = "SpeedUpPatternData")]
public class SpeedUpPatternData : ScriptableObject
{
    /// <summary>
    /// World positions of the speed-up pads of one pattern.
    /// </summary>
    public Vector3[] m_SpeedUpPositions;
}
