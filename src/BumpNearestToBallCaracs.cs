/*
 * Serializable settings struct whose reaction time the Unity inspector limits to a 0 to 1 slider.
 */
using System;
using UnityEngine;

[Serializable]
public struct BumpNearestToBallCaracs
{
	[Range(0f, 1f)] public float m_ReactionTime;
}
