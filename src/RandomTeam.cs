using UnityEngine;

/// <summary>
/// Pools that TeamRandomizer draws each generated player's behaviour and caracs from.
/// </summary>
[CreateAssetMenu(menuName = "Data/IA/RandomTeam", fileName = "RandomTeam")]
public class RandomTeam : ScriptableObject
{
    public BehaviourData[] m_TeamBehaviours;
    public CharacterData[] m_TeamCaracs;
    public BehaviourCaracsData[] m_TeamBehavioursCaracs;
}
