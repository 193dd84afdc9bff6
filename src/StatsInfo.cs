/// <summary>
/// One player's tally for the match, kept by its StatsRecorder.
/// </summary>
[System.Serializable]
public struct StatsInfo
{
    public float m_Yards;
    public int m_TouchDown;
    public int m_Tackle;
}
