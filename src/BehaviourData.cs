using UnityEngine;

/// <summary>
/// The AI state a player takes for each ball situation (see BehaviourState.DefineBehaviourState).
/// </summary>
[CreateAssetMenu(menuName = "Data/IA/Behaviour", fileName = "BehaviourData")]
public class BehaviourData : ScriptableObject
{
    public BState m_NeutralBehaviour;
    public BState m_BallHolderBehaviour;
    public BState m_SupportHolderBehaviour;
    public BState m_DefenceBehaviour;
}
