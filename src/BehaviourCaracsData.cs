using System;
using UnityEngine;

/// <summary>
/// The settings of each AI state that takes some, for one player.
/// </summary>
[Serializable]
public struct BehaviourCaracsData
{
    public BumpNearestToBallCaracs m_BumpNearestToBall;
    public PredictRushBallHolderCaracs m_PredictRushBallHolder;
    public DodgeNearestToSelfCaracs m_DodgeNearestToSelf;
    public StraightToBallCaracs m_StraightToBall;
    public DefendTouchDownCarac m_DefendTouchDown;
}

[Serializable]
public struct PredictRushBallHolderCaracs
{
    [Range(0f, 1f)] public float m_ReactionTime;
}

[Serializable]
public struct DodgeNearestToSelfCaracs
{
    [Range(0f, 1f)] public float m_ReactionTime;
    public float m_DetectionDistance;
}

[Serializable]
public struct StraightToBallCaracs
{
    [Range(0f, 1f)] public float m_ReactionTime;
}

/// <summary>
/// Each offset is drawn once per player between its min and max.
/// </summary>
[Serializable]
public struct DefendTouchDownCarac
{
    [Range(0f, 1f)] public float m_ReactionTime;
    public float m_BallOffSetMin;
    public float m_BallOffSetMax;
    public float m_TouchDownOffsetMin;
    public float m_TouchDownOffsetMax;
}
