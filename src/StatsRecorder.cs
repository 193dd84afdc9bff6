/*
 * Accumulates per-player stats in m_Stats from game events: yards gained while carrying the ball,
 * touchdowns scored and tackles made. It reads Player and MoveSystem from the same object and
 * subscribes to the Ball singleton in Awake.
 */
using Managers;
using UnityEngine;

public class StatsRecorder : MonoBehaviour {
    #region Private Fields

    private MoveSystem m_MoveSystem;
    private Player m_Player;
    private Ball m_Ball;
    public StatsInfo m_Stats;
    private float m_pickUpBallAt;

    #endregion

    #region Lifecycle

    private void Awake () {
        m_Player = GetComponent<Player> ();

        m_MoveSystem = GetComponent<MoveSystem> ();
        m_Ball = SingletonMB<Ball>.Instance;

        m_MoveSystem.OnTackleOpponent += OnTackle;

        m_Ball.OnTouchDown += OnTouchDown;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
    }

    #endregion

    private void OnBallHolderChange (Player _Holder, Player _LastHolder, float _YardPosition) {
        if (m_Player == _Holder) {
            m_pickUpBallAt = _YardPosition;
        }

        if (m_Player == _LastHolder) {
            // The release position minus the pickup position is clamped to 0–100. For example,
            // picking up at 20 and losing the ball at 35 adds 15, while a carry that loses ground
            // adds nothing.
            float yardResult = _YardPosition - m_pickUpBallAt;
            m_Stats.m_Yards += Mathf.Clamp (yardResult, 0f, 100f);
            m_pickUpBallAt = 0f;
        }


    }

    private void OnTouchDown (Team _Team, Player _Scorer) {
        if (_Scorer == m_Player) {
            m_Stats.m_TouchDown++;
        }
    }

    private void OnTackle (Player _Player) {
        m_Stats.m_Tackle++;
    }
}
