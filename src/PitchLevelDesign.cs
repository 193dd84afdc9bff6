/*
 * Builds the pitch's level-design layer. On Start it clears earlier elements and, for one player
 * cohort only, spawns speed-up pads at the positions of a randomly chosen pattern. Spawned
 * elements are tracked so CleanLevel can remove them before the next generation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PitchLevelDesign : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SpeedUpPrefab;

    private List<LevelDesignElement> m_LdElements;

    private SpeedUpPatternData[] m_SpeedUpPatterns;
    public SpeedUpPatternData[] SpeedUpPatterns => m_SpeedUpPatterns;

    private void Awake()
    {
        m_LdElements = new List<LevelDesignElement>();

        // All SpeedUpPatternData assets under this Resources path are loaded once, at Awake.
        m_SpeedUpPatterns = Resources.LoadAll("LevelDesign/SpeedUpDatas", typeof(SpeedUpPatternData)).Cast<SpeedUpPatternData>().ToArray();
    }

    private void Start()
    {
        GenerateLevel();
    }

    public void CleanLevel()
    {
        // Unity defers Destroy to the end of the frame, while the list is replaced straight away.
        foreach (LevelDesignElement _LdElement in m_LdElements.ToArray())
        {
            _LdElement.RemoveElement();
        }

        m_LdElements = new List<LevelDesignElement>();
    }

    private SpeedUpPatternData GetSpeedUpPattern()
    {
        // Random.Range with int bounds excludes the max, so each pattern is equally likely; an
        // empty array would throw here.
        return SpeedUpPatterns[Random.Range(0, SpeedUpPatterns.Length)];
    }

    public void GenerateLevel()
    {
        CleanLevel();
        this.GenerateSpeedUps();
    }

    public void GenerateSpeedUps()
    {
        if (DalmevanSauce.GetPlayerCohort() != "With_AB_SpeedUpOnGround")
            return;

        SpeedUpPatternData _SpeedUpPattern = this.GetSpeedUpPattern();

        for (int i = 0; i < _SpeedUpPattern.m_SpeedUpPositions.Length; i++)
        {
            // The prefab must carry a LevelDesignElement, which SpeedUp derives from, or null is
            // added to the list.
            m_LdElements.Add(Instantiate(this.m_SpeedUpPrefab, _SpeedUpPattern.m_SpeedUpPositions[i], Quaternion.identity).GetComponent<LevelDesignElement>());
        }
    }
}
