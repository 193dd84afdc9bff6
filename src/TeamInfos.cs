/*
 * Holds a team's display identity: ID, name, color, skin, rank, step and rank icon. LoadPlayerData
 * fills it from the user's inventory, name and current rank. LoadRandomData builds an opponent
 * from a random skin, a random name, the opponent color and a rank derived from the user's. Color
 * and skin assets are resolved from their IDs through InventoryManager.
 */
using UnityEngine;

public class TeamInfos {
    public int m_ID;
    public virtual string Name { get; set; }
    public virtual int ColorID { get; set; }
    public virtual int SkinID { get; set; }

    public virtual int Rank { get; set; }
    public virtual int Step { get; set; }
    public virtual Sprite RankIcon { get; set; }

    /// <summary>
    /// These are looked up on every read rather than cached, so changing ColorID or SkinID changes
    /// what they return.
    /// </summary>
    public virtual TeamColorData ColorData => SingletonMB<InventoryManager>.Instance.GetTeamColor(ColorID);
    public virtual PlayerSkinData SkinData => SingletonMB<InventoryManager>.Instance.GetPlayerSkin(SkinID);

    #region Debug

    public override string ToString () {
        return $"TeamInfo {m_ID} of Name {Name} [Color {ColorID} /Skin {SkinID} /Rank {Rank} /Step {Step}]";
    }

    #endregion

    public virtual void LoadPlayerData () {
        InventoryManager inventoryManager = SingletonMB<InventoryManager>.Instance;
        UserInfo userInfo = SingletonMB<UserInfo>.Instance;
        RankingInfo currentRankInfo = SingletonMB<RankingManager>.Instance.CurrentRank ();

        ColorID = inventoryManager.GetPlayerTeamColor ().ID;
        Name = userInfo.Name;
        SkinID = inventoryManager.GetPlayerSkin ().ID;

        // Step is not set here, so it keeps whatever value it already had.
        Rank = currentRankInfo.Rank;
        RankIcon = currentRankInfo.SpriteRank;
    }

    public virtual void LoadRandomData () {
        InventoryManager inventoryManager = SingletonMB<InventoryManager>.Instance;
        RankingInfo currentRankInfo = SingletonMB<RankingManager>.Instance.CurrentRank ();

        LoadRandomColor ();
        SkinID = inventoryManager.GetRandomTeamSkin ().ID;

        // The opponent's rank is derived from the user's current rank, and the icon is then taken
        // from that derived rank.
        Rank = SingletonMB<RankingManager>.Instance.DefineRankTeamB (currentRankInfo.Rank);
        RankIcon = SingletonMB<RankingManager>.Instance.DefineRankSprite (Rank);

        Name = RandomizeSuite.RandomizeStringList.instance.GetRandomString (PlayerManager.NamesPool);
        Step = 0;
    }

    public virtual void LoadRandomColor () {
        ColorID = SingletonMB<InventoryManager>.Instance.GetOpponentTeamColor ().ID;
    }
}
