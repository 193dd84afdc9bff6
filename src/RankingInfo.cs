using UnityEngine;

/// <summary>
/// A rank with the XP earned within it.
/// </summary>
public struct RankingInfo
{
    public int Rank { get; set; }
    public int RankStep { get; set; }
    public string RankDivision { get; set; }
    public Color RankColor { get; set; }
    public Sprite SpriteRank { get; set; }
    public int Xp { get; set; }
    public int XpToReach { get; set; }
    /// <summary>
    /// Xp over XpToReach, 0 to 1.
    /// </summary>
    public float Progress { get; set; }
}
