/*
 * Holds team data backed by PersistentVariable fields keyed by team ID. The constructor builds one
 * key per field, and the overriding properties read and write straight through to those variables.
 */
using System;
using UnityEngine;

[Serializable]
public class PersistentTeamInfos : TeamInfos
{
    public PersistentVariable<int> m_ColorID;
    public PersistentVariable<int> m_SkinID;
    public PersistentVariable<string> m_Name;
    public PersistentVariable<int> m_Rank;
    public PersistentVariable<int> m_Step;

    public PersistentVariable<int> m_LosingScore;
    public PersistentVariable<int> m_PlayerScore;


    public PersistentTeamInfos(int _ID)
    {
        this.m_ID = _ID;
        // Each key is the prefix plus a field suffix: ID 2 gives "tournamentTeam2color",
        // "tournamentTeam2rank" and so on. Two instances with the same ID therefore use the same
        // keys.
        string keyPrefix = "tournamentTeam" + _ID;
        this.m_ColorID = new PersistentVariable<int>(keyPrefix + "color", 0);
        this.m_SkinID = new PersistentVariable<int>(keyPrefix + "skin", 0);
        this.m_Name = new PersistentVariable<string>(keyPrefix + "name", string.Empty);
        this.m_Rank = new PersistentVariable<int>(keyPrefix + "rank", 0);
        this.m_Step = new PersistentVariable<int>(keyPrefix + "step", 0);
        this.m_LosingScore = new PersistentVariable<int>(keyPrefix + "losingscore", 0);
        this.m_PlayerScore = new PersistentVariable<int>(keyPrefix + "playerscore", 0);

        // This must run after m_Rank is built, because Rank reads it. It also needs a
        // RankingManager instance. The icon reflects the rank at construction, and the Rank setter
        // shown here does not refresh it.
        this.RankIcon = SingletonMB<RankingManager>.Instance.DefineRankSprite(this.Rank);
    }

    public override int ColorID { get => this.m_ColorID.Value; set => this.m_ColorID.Value = value; }
    public override int SkinID { get => this.m_SkinID.Value; set => this.m_SkinID.Value = value; }
    public override string Name { get => this.m_Name.Value; set => this.m_Name.Value = value; }
    public override int Rank { get => this.m_Rank.Value; set => this.m_Rank.Value = value; }
    public override int Step { get => this.m_Step.Value; set => this.m_Step.Value = value; }
    /// <summary>
    /// LosingScore and PlayerScore are not overrides; they exist only on this persistent variant.
    /// </summary>
    public int LosingScore { get => this.m_LosingScore.Value; set => this.m_LosingScore.Value = value; }
    public int PlayerScore { get => this.m_PlayerScore.Value; set => this.m_PlayerScore.Value = value; }
}
