/*
 * While its player holds the ball, this counts opponents that are in front and within the
 * detection distance, once per frame. If that count drops from the previous frame, it treats the
 * drop as a dodge: it raises OnDodge, starts a cooldown measured in unscaled time and clears both
 * lists. The lists are also cleared whenever the player changes to any state other than
 * BallHolder, so counting starts fresh with each new possession.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Player))]
public class DodgeDetector : MonoBehaviour
{
    public UnityAction<Player> OnDodge = (Player _Dodger) => { };

    private bool IsDodgeReady
    {
        get
        {
            // Ready once more than the cooldown has passed since the last dodge; since
            // m_LastDodgeTime starts at 0, it is ready after 0.2 s of unscaled time.
            return m_DodgeCoolDown < Time.unscaledTime - m_LastDodgeTime;
        }
    }

    [SerializeField]
    private float m_DodgeCoolDown = 0.2f;
    /// <summary>
    /// Awake overwrites this with the squared inspector distance, so a detection distance of 5
    /// gives 25.
    /// </summary>
    private float m_SqDetectionDistance = 20f;

    private Player m_Player;

    private List<Player> m_ClosePlayers;
    private List<Player> m_LastFrameClosePlayers;

    private float m_LastDodgeTime;

    [SerializeField]
    private float m_DetectionDistance;

    private void Awake()
    {
        ResetDetector();
        // Squared once here so the per-frame search can use it as a squared range.
        m_SqDetectionDistance = Mathf.Pow(m_DetectionDistance, 2);

        m_Player = GetComponent<Player>();

        m_Player.OnStateChange += OnStateChanged;
    }

    private void OnStateChanged(MoveState _NewState)
    {
        if (_NewState != MoveState.BallHolder)
        {
            ResetDetector();
        }
    }

    private void ResetDetector()
    {
        m_ClosePlayers = new List<Player>();
        m_LastFrameClosePlayers = new List<Player>();
    }

    private void Update()
    {
        if (!IsDodgeReady)
            return;

        if (m_Player.State == MoveState.BallHolder)
        {
            m_ClosePlayers = BehaviourMethods.GetOpponentsWithinDistanceFromTarget(m_Player, m_SqDetectionDistance);
            m_ClosePlayers = BehaviourMethods.FilterFrontOpponents(m_ClosePlayers, m_Player);

            // A drop from 3 nearby opponents to 2 counts as a dodge, whether the opponent fell out
            // of range or ended up behind.
            if (m_LastFrameClosePlayers.Count > m_ClosePlayers.Count)
            {
                m_LastDodgeTime = Time.unscaledTime;
                OnDodge(m_Player);
                // After the reset, the next comparison starts from an empty list, which cannot
                // exceed any count.
                ResetDetector();
            }

            // The current list becomes next frame's baseline.
            m_LastFrameClosePlayers = m_ClosePlayers;
        }
    }
}
