/*
 * Chooses the opponent TeamData for a match from premade difficulty batches, the bonus-mode list
 * or the TeamRandomizer. On the first Matchmaking call it picks by rank, by skill, by explicit
 * selection or at random. On later calls it either keeps the opponent, re-evaluates by skill, or
 * steps one place up or down the batch. That step depends on the current score and on which team
 * last scored, which is tracked through Ball.OnTouchDown. The player and champion ranks are read
 * once in Awake.
 */
using Managers;
using System;
using Dalmevan.LevelViews;
using UnityEngine;


[RequireComponent(typeof(TeamRandomizer))]
public class TeamGenerator : MonoBehaviour {
    #region Private Fields

    /// <summary>
    /// This is the tolerance used by IsUserCloseToTargettedWinRate. It is compared directly with
    /// the difference between the rules' WinRate and GameTracker.RoundWinRate.
    /// </summary>
    private const float m_WinRateAccuracy = 5f;
    private float m_OverallWinRateTargetted = 0;

    [SerializeField]
    private int m_PlayerRank;

    [SerializeField]
    private int m_ChampionRank;

    /// <summary>
    /// ScoreA and ScoreB are overwritten by GameManager.GetGameProgress in Matchmaking just before
    /// DefineIAProgress reads them.
    /// </summary>
    [SerializeField]
    private int ScoreA;

    [SerializeField]
    private int ScoreB;

    private Team m_LastTouchdownScorer;
    private Ball m_Ball;
    private GameManager m_GameManager;

    private RankingManager m_RankingManager;

    [SerializeField]
    private TeamData[] m_OpponentTeamsV1Easy;

    [SerializeField]
    private TeamData[] m_OpponentTeamsV1Medium;

    public TeamData[] m_OpponentTeamsV2Medium;
    private TeamData m_CurrentOpponent;
    private TeamRandomizer m_TeamRandomizer;

    [SerializeField]
    private int m_CurrentOpponentIndex;

    [SerializeField]
    private TeamData[] m_BonusModes;

    #endregion

    #region Lifecycle

    private void Awake () {
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_RankingManager = SingletonMB<RankingManager>.Instance;
        m_Ball = SingletonMB<Ball>.Instance;
        m_TeamRandomizer = GetComponent<TeamRandomizer> ();
        m_PlayerRank = m_RankingManager.CurrentRank ().Rank;
        // The index of the last rank serves as the denominator in DefineTeamBasedOnRank, so the
        // top rank maps to the end of a batch.
        m_ChampionRank = m_RankingManager.m_RankData.m_Ranks.Length - 1;
        m_Ball.OnTouchDown += OnTouchDown;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// PremadeV1Easy and PremadeV2Medium have their own arrays. Every other batch value, including
    /// PremadeV1Medium, falls back to the V1 medium array.
    /// </summary>
    private TeamData[] GetDifficulty (TeamBatch _DifficultyVersion) {
        switch (_DifficultyVersion) {
            case TeamBatch.PremadeV1Easy:
                return m_OpponentTeamsV1Easy;

            case TeamBatch.PremadeV2Medium:
                return m_OpponentTeamsV2Medium;
        }
        return m_OpponentTeamsV1Medium;
    }

    #endregion

    #region Event

    private void OnTouchDown (Team _Team, Player _Scorer) {
        m_LastTouchdownScorer = _Team;
    }

    /// <summary>
    /// Compares the A-minus-B score difference with the target and uses the last scorer as a
    /// tiebreak. With a target of 1: a lead of 3-1 (diff 2) gives Harder, unless B scored last,
    /// which gives Same. A 1-1 score (diff 0) gives Easier, unless A scored last. A diff of exactly
    /// 1 gives Easier if B scored last, otherwise Same.
    /// </summary>
    private IAProgress DefineIAProgress (int _ScoreDifTargeted) {
        int scoreDif = ScoreA - ScoreB;

        if (scoreDif > _ScoreDifTargeted) {
            if (m_LastTouchdownScorer == Team.B) {
                return IAProgress.Same;
            }
            else return IAProgress.Harder;
        }

        if (scoreDif < _ScoreDifTargeted) {
            if (m_LastTouchdownScorer == Team.A) {
                return IAProgress.Same;
            }
            else return IAProgress.Easier;
        }

        if (m_LastTouchdownScorer == Team.B) {
            return IAProgress.Easier;
        }
        else return IAProgress.Same;
    }

    private TeamData ForceOpponentTo (IaDifficulty _IaDifficulty, TeamBatch _DifficultyVersion = TeamBatch.PremadeV1Medium) {
        // The Random batch builds a fresh team B through TeamRandomizer and ignores the requested
        // difficulty.
        if (_DifficultyVersion == TeamBatch.Random) {
            return m_TeamRandomizer.GenerateTeam (Team.B);
        }

        TeamData[] teamsCaracs = GetDifficulty (_DifficultyVersion);

        // The difficulties map to indices 0–4, so the chosen batch must hold at least five teams.
        // Any unlisted difficulty gets the first team.
        switch (_IaDifficulty) {
            case IaDifficulty.VeryEasy:
                return teamsCaracs[0];

            case IaDifficulty.Easy:
                return teamsCaracs[1];

            case IaDifficulty.Medium:
                return teamsCaracs[2];

            case IaDifficulty.Hard:
                return teamsCaracs[3];

            case IaDifficulty.VeryHard:
                return teamsCaracs[4];
        }
        return teamsCaracs[0];
    }

    /// <summary>
    /// Bonus modes map to indices 0–3 of m_BonusModes. Any other value gets the first entry.
    /// </summary>
    private TeamData ForceOpponentTo (BonusMode _BonusMode) {
        switch (_BonusMode) {
            case BonusMode.Tackle:
                return m_BonusModes[0];

            case BonusMode.Dodge:
                return m_BonusModes[1];

            case BonusMode.Interception:
                return m_BonusModes[2];

            case BonusMode.Catch:
                return m_BonusModes[3];
        }
        return m_BonusModes[0];
    }

    public TeamData Matchmaking (OpponentGenerationRules _Rules) {
        TeamData[] TeamCaracs = GetDifficulty (_Rules.DifficultyVersion);
        m_OverallWinRateTargetted = _Rules.WinRate;

        // This branch runs only while no opponent is stored. Selection and Random return without
        // storing their pick, so the next call comes through here again.
        if (m_CurrentOpponent == null) {
            switch (_Rules.MatchmakingType) {
                case MatchmakingType.Rank:
                    m_CurrentOpponent = DefineTeamBasedOnRank (TeamCaracs, out m_CurrentOpponentIndex);
                    return m_CurrentOpponent;

                case MatchmakingType.Skill:
                    m_CurrentOpponent = DefineTeamBasedOnSkill (TeamCaracs, out m_CurrentOpponentIndex);
                    return m_CurrentOpponent;

                case MatchmakingType.Selection:
                    return _Rules.BonusMode == BonusMode.None ? ForceOpponentTo (_Rules.IaDifficulty, _Rules.DifficultyVersion) : ForceOpponentTo (_Rules.BonusMode);

                case MatchmakingType.Random:
                    return TeamCaracs[UnityEngine.Random.Range (0, TeamCaracs.Length)];
            }
            // MatchmakingType values not handled above fall back to rank-based selection.
            m_CurrentOpponent = DefineTeamBasedOnRank (TeamCaracs, out m_CurrentOpponentIndex);
            return m_CurrentOpponent;
        }

        // Once an opponent is stored and adapted IA is off, the same opponent is returned again.
        // Skill matchmaking recomputes the opponent on every call, whether or not adapted IA is
        // on.
        if (!_Rules.IsAdaptedIA || _Rules.MatchmakingType == MatchmakingType.Skill) {
            if (_Rules.MatchmakingType == MatchmakingType.Skill) {
                m_CurrentOpponent = DefineTeamBasedOnSkill (TeamCaracs, out m_CurrentOpponentIndex);
                SingletonMB<ProgressionView>.Instance.DisplayDebugInfo (m_CurrentOpponent);
                SingletonMB<ProgressionView>.Instance.DisplayUserLevel ();
            }
            return m_CurrentOpponent;
        }

        // On the adapted-IA path the target score difference is 1 and the index moves by one step.
        // For example, index 4 in a five-team batch stepping Harder becomes 5, which is clamped
        // back to 4.
        m_GameManager.GetGameProgress (out ScoreA, out ScoreB);
        IAProgress iaProgress = DefineIAProgress (1);

        switch (iaProgress) {
            case IAProgress.Harder:
                m_CurrentOpponentIndex++;
                break;

            case IAProgress.Easier:
                m_CurrentOpponentIndex--;
                break;
        }

        // The index may come from an earlier call made with another batch. Clamping keeps it valid
        // for the current batch.
        m_CurrentOpponentIndex = Mathf.Clamp (m_CurrentOpponentIndex, 0, (TeamCaracs.Length - 1));
        m_CurrentOpponent = TeamCaracs[m_CurrentOpponentIndex];
        SingletonMB<ProgressionView>.Instance.DisplayDebugInfo (m_CurrentOpponent);
        SingletonMB<ProgressionView>.Instance.DisplayUserLevel ();

        return TeamCaracs[m_CurrentOpponentIndex];
    }

    /// <summary>
    /// Starts from UserSkillTracker.SkillLevel. If the round win rate is outside the tolerance, it
    /// shifts two places toward balance. For example, skill 2 with a win rate of 70 against a
    /// target of 50 becomes index 4. Both branches clamp to the batch, refresh the progression view
    /// and arm skill tracking.
    /// </summary>
    public TeamData DefineTeamBasedOnSkill (TeamData[] _Teams, out int _TeamIndex) {
        UserSkillTracker m_UserSkillTracker = SingletonMB<UserSkillTracker>.Instance;

        _TeamIndex = m_UserSkillTracker.SkillLevel;

        if (!IsUserCloseToTargettedWinRate) {
            // Any win rate not above the target, including one below it, shifts the index down by
            // 2.
            _TeamIndex += SingletonMB<GameTracker>.Instance.RoundWinRate > m_OverallWinRateTargetted ? 2 : -2;
            _TeamIndex = Mathf.Clamp (_TeamIndex, 0, (_Teams.Length - 1));

            SingletonMB<ProgressionView>.Instance.DisplayDebugInfo (_Teams[_TeamIndex]);
            SingletonMB<ProgressionView>.Instance.DisplayUserLevel ();

            // Arming the tracker lets the next touchdown adjust the user's skill points.
            m_UserSkillTracker.ActiveTracking (true);
            return _Teams[_TeamIndex];
        }

        m_UserSkillTracker.ActiveTracking (true);
        _TeamIndex = Mathf.Clamp (_TeamIndex, 0, (_Teams.Length - 1));

        SingletonMB<ProgressionView>.Instance.DisplayDebugInfo (_Teams[_TeamIndex]);
        SingletonMB<ProgressionView>.Instance.DisplayUserLevel ();
        return _Teams[_TeamIndex];

    }

    /// <summary>
    /// The user's rank picks the team in proportion, from the first team at rank 0 to the last at
    /// the champion rank.
    /// </summary>
    private TeamData DefineTeamBasedOnRank (TeamData[] _Teams, out int _TeamIndex) {
        // The cast to float happens before the multiplication, so integer division does not
        // truncate the product. For example, rank 5 with 10 teams and a champion rank of 20 gives
        // floor(50 / 20) = 2. At the champion rank the index equals the batch length and is
        // clamped to the last team.
        _TeamIndex = Mathf.FloorToInt ((float)m_PlayerRank * _Teams.Length / m_ChampionRank);
        _TeamIndex = Mathf.Clamp (_TeamIndex, 0, (_Teams.Length - 1));

        SingletonMB<ProgressionView>.Instance.DisplayDebugInfo (_Teams[_TeamIndex]);

        return _Teams[_TeamIndex];
    }

    private bool IsUserCloseToTargettedWinRate {
        get {
            var currentOverallWinRate = SingletonMB<GameTracker>.Instance.RoundWinRate;
            // With a target of 50 and a tolerance of 5, any win rate from 45 to 55 counts as
            // close.
            return Mathf.Abs (m_OverallWinRateTargetted - currentOverallWinRate) <= m_WinRateAccuracy;
        }
    }

    #endregion

}
