using System;
using UnityEngine;

/// <summary>
/// The ranks in order, from the first to the champion's (the last).
/// </summary>
public class RankData : ScriptableObject
{
    public Rank[] m_Ranks;

    [Serializable]
    public class Rank
    {
        /// <summary>
        /// XP to earn within this rank to reach the next one.
        /// </summary>
        public int m_XpToReach;
        /// <summary>
        /// Index of the rank's name (RunTimeLocalization.GetRank).
        /// </summary>
        public int m_RankStep;
        public string m_RankDivision;
        public Color m_RankColor;
        public Sprite m_SpriteRank;
    }
}
