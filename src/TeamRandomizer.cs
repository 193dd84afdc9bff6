/*
 * Builds TeamData at runtime from two serialized RandomTeam pools, one per side. Each Define
 * method picks a random element from the requested side's array. GenerateTeam creates a TeamData
 * ScriptableObject and fills a new PlayerData for each attacker and defender slot with these
 * picks. A human player always gets m_UserCaracs instead of a pool entry.
 */
using System;
using UnityEngine;

public class TeamRandomizer : MonoBehaviour {
    #region Serializable Fields

    [SerializeField]
    private CharacterData m_UserCaracs;

    [SerializeField]
    private RandomTeam m_RandomTeamA = null;

    [SerializeField]
    private RandomTeam m_RandomTeamB = null;

    #endregion

    #region Public Methods

    public BehaviourData DefineIABehaviour (Team _Team) {
        if (_Team == Team.A) {
            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to Length - 1. Any team other than A uses pool B.
            return m_RandomTeamA.m_TeamBehaviours[UnityEngine.Random.Range (0, m_RandomTeamA.m_TeamBehaviours.Length)];
        }

        return m_RandomTeamB.m_TeamBehaviours[UnityEngine.Random.Range (0, m_RandomTeamB.m_TeamBehaviours.Length)];
    }

    public CharacterData DefineCharacterData (Team _Team, PlayerType _PlayerType) {
        if (_PlayerType == PlayerType.Human) {
            // The human check comes before the team check, so a human gets m_UserCaracs on either
            // side.
            return this.m_UserCaracs;
        }

        if (_Team == Team.A) {
            return m_RandomTeamA.m_TeamCaracs[UnityEngine.Random.Range (0, m_RandomTeamA.m_TeamCaracs.Length)];
        }
        return m_RandomTeamB.m_TeamCaracs[UnityEngine.Random.Range (0, m_RandomTeamB.m_TeamCaracs.Length)];
    }

    public BehaviourCaracsData DefineBehaviourCaracsData (Team _Team) {
        if (_Team == Team.A) {
            return m_RandomTeamA.m_TeamBehavioursCaracs[UnityEngine.Random.Range (0, m_RandomTeamA.m_TeamBehavioursCaracs.Length)];
        }

        return m_RandomTeamB.m_TeamBehavioursCaracs[UnityEngine.Random.Range (0, m_RandomTeamB.m_TeamBehavioursCaracs.Length)];
    }

    /// <summary>
    /// Team A's attacker 0 is the user and gets m_UserCaracs; every other player is IA.
    /// </summary>
    public TeamData GenerateTeam (Team _Team) {
        // The attacker and defender array lengths come from TeamData's own initialization. Every
        // call creates new PlayerData instances.
        TeamData team = ScriptableObject.CreateInstance<TeamData> ();

        // Generate Attackers
        for (int i = 0; i < team.m_Attackers.Length; i++) {
            team.m_Attackers[i] = ScriptableObject.CreateInstance<PlayerData> ();
            // The names are built as "Attacker 0", "Attacker 1" and so on.
            team.m_Attackers[i].m_PlayerName = "Attacker " + i;
            team.m_Attackers[i].m_Role = PlayerRole.Attacker;
            team.m_Attackers[i].m_Behaviour = DefineIABehaviour (_Team);
            team.m_Attackers[i].m_BehaviourCaracs = DefineBehaviourCaracsData (_Team);
            if (_Team == Team.A) {
                // Only attacker 0 of team A gets the user's move caracs. Its behaviour and
                // behaviour caracs are still drawn at random.
                team.m_Attackers[i].m_MoveCaracs = DefineCharacterData (_Team, i == 0 ? PlayerType.Human : PlayerType.IA);
            }
            else {
                // Both branches of this conditional give IA, so every team B attacker gets random
                // move caracs.
                team.m_Attackers[i].m_MoveCaracs = DefineCharacterData (_Team, i == 0 ? PlayerType.IA : PlayerType.IA);
            }
        }

        // Generate Defenders
        for (int i = 0; i < team.m_Defenders.Length; i++) {
            team.m_Defenders[i] = ScriptableObject.CreateInstance<PlayerData> ();
            team.m_Defenders[i].m_PlayerName = "Defender " + i;
            team.m_Defenders[i].m_Role = PlayerRole.Defender;
            // Defenders are always IA and are never given the user's caracs.
            team.m_Defenders[i].m_MoveCaracs = DefineCharacterData (_Team, PlayerType.IA);
            team.m_Defenders[i].m_Behaviour = DefineIABehaviour (_Team);
            team.m_Defenders[i].m_BehaviourCaracs = DefineBehaviourCaracsData (_Team);
        }
        return team;
    }
    #endregion
}
