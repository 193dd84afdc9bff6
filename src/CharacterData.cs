/*
 * Unity asset, made via the Create menu, holding a character's bump, movement, state and booster
 * data.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/Character", fileName = "CharacterData")]
public class CharacterData : ScriptableObject
{
    public BumpCaracData m_BumpCaracs;
    public MovementCaracData m_MovementCaracs;
    public StateDurationData m_StateDurationCaracs;
    public StateTransitionData m_StateTransitionCaracs;
    /// <summary>
    /// Dodge and bump each get their own BoosterData field.
    /// </summary>
    public BoosterData m_DodgeBoosterData;
    public BoosterData m_BumpBoosterData;
}
