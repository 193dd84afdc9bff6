/*
 * Describes one AI player; PlayerManager labels it with m_PlayerName and moves it with
 * m_MoveCaracs.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/Player", fileName = "PlayerData")]
public class PlayerData : ScriptableObject
{
    public string m_PlayerName;
    public PlayerRole m_Role;
    public BehaviourData m_Behaviour;
    public BehaviourCaracsData m_BehaviourCaracs;
    public CharacterData m_MoveCaracs;
}
