using Managers;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The user's rank, from the total XP saved. Works before its own Awake (InventoryManager wakes
/// earlier and reads it), so the saved XP is read on first use.
/// </summary>
public class RankingManager : SingletonMB<RankingManager>
{
    private const string c_XpPrefKey = "userXp";

    public RankData m_RankData;

    /// <summary>
    /// Raised with each rank reached, in order.
    /// </summary>
    public UnityAction<int> OnRankUp = _NewRank => { };

    private PersistentVariable<int> m_TotalXp;

    private PersistentVariable<int> TotalXp
    {
        get
        {
            if (m_TotalXp == null)
            {
                m_TotalXp = new PersistentVariable<int>(c_XpPrefKey, 0);
            }
            return m_TotalXp;
        }
    }

    public RankingInfo CurrentRank()
    {
        RankData.Rank[] lRanks = m_RankData.m_Ranks;
        int lRank = 0;
        int lXp = TotalXp.Value;

        // The champion's rank keeps whatever XP is left.
        while (lRank < lRanks.Length - 1 && lXp >= lRanks[lRank].m_XpToReach)
        {
            lXp -= lRanks[lRank].m_XpToReach;
            lRank++;
        }

        RankData.Rank lData = lRanks[lRank];
        lXp = Mathf.Min(lXp, lData.m_XpToReach);

        return new RankingInfo
        {
            Rank = lRank,
            RankStep = lData.m_RankStep,
            RankDivision = lData.m_RankDivision,
            RankColor = lData.m_RankColor,
            SpriteRank = lData.m_SpriteRank,
            Xp = lXp,
            XpToReach = lData.m_XpToReach,
            Progress = lData.m_XpToReach > 0 ? (float)lXp / lData.m_XpToReach : 1f,
        };
    }

    /// <summary>
    /// Adds the game mode's XP for the result: SUCCESS counts as a success, any other phase as a
    /// defeat.
    /// </summary>
    public void RefreshXP(GamePhase _GamePhase)
    {
        AddXP(SingletonMB<GameManager>.Instance.GetXPGain(_GamePhase == GamePhase.SUCCESS ? MatchResult.Success : MatchResult.Defeat));
    }

    /// <summary>
    /// Each rank reached pays Constants.Economy.c_NbCxEarnedAtRankUp and raises OnRankUp.
    /// </summary>
    private void AddXP(int _Xp)
    {
        int lOldRank = CurrentRank().Rank;
        TotalXp.Value += _Xp;
        int lNewRank = CurrentRank().Rank;

        for (int i = lOldRank + 1; i <= lNewRank; i++)
        {
            SingletonMB<UserInfo>.Instance.AddCurrency(Constants.Economy.c_NbCxEarnedAtRankUp);
            OnRankUp(i);
        }
    }

    /// <summary>
    /// An opponent's rank: the user's, one below or one above.
    /// </summary>
    public int DefineRankTeamB(int _UserRank)
    {
        return Mathf.Clamp(_UserRank + Random.Range(-1, 2), 0, m_RankData.m_Ranks.Length - 1);
    }

    public Sprite DefineRankSprite(int _Rank)
    {
        return m_RankData.m_Ranks[_Rank].m_SpriteRank;
    }

    public void ResetXP()
    {
        TotalXp.Value = 0;
    }

    /// <summary>
    /// Adds the XP that reaches the champion's rank (the last).
    /// </summary>
    public void BecomeChampion()
    {
        int lChampionXp = 0;
        for (int i = 0; i < m_RankData.m_Ranks.Length - 1; i++)
        {
            lChampionXp += m_RankData.m_Ranks[i].m_XpToReach;
        }
        AddXP(Mathf.Max(lChampionXp - TotalXp.Value, 0));
    }
}
