using UnityEngine;

/// <summary>
/// Sized for six a side; a bigger team reuses these players in turn, attackers first.
/// </summary>
[CreateAssetMenu(menuName = "Data/IA/Team", fileName = "TeamData")]
public class TeamData : ScriptableObject
{
    public PlayerData[] m_Attackers = new PlayerData[3];
    public PlayerData[] m_Defenders = new PlayerData[3];
}
