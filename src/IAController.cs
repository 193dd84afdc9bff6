using UnityEngine;

/// <summary>
/// An AI player's steering: during kick-off its behaviour state, chosen from who holds the ball,
/// gives the direction; a zero direction releases the input, which stops the player.
/// </summary>
public class IAController : Controller
{
    [HideInInspector]
    public PlayerData m_PlayerData;

    private Player m_Player;
    private Ball m_Ball;
    private FSMManager m_FsmManager;
    private BehaviourStateFSM m_BehaviourStateFSM;

    /// <summary>
    /// Runs before the first Update, so after PlayerManager has created every player of both
    /// teams, which the states look up.
    /// </summary>
    private void Start()
    {
        m_Player = GetComponent<Player>();
        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        SetPlayerData(m_PlayerData);
    }

    /// <summary>
    /// The behaviour states are built from the data's caracs, again when the matchmaking adapts
    /// the opponent during a match.
    /// </summary>
    public void SetPlayerData(PlayerData _PlayerData)
    {
        m_PlayerData = _PlayerData;
        m_BehaviourStateFSM = new BehaviourStateFSM();
        m_BehaviourStateFSM.Initialize(m_Player, m_PlayerData.m_BehaviourCaracs);
    }

    protected override void GetInputDirection()
    {
        if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
            return;

        Player holder = m_Ball.Holder;
        BState state = m_BehaviourStateFSM.State.DefineBehaviourState(m_Player.Team, holder != null ? holder.Team : Team.Neutral, holder == m_Player, m_PlayerData.m_Behaviour);
        m_BehaviourStateFSM.State = m_BehaviourStateFSM.States[state];

        Vector2 direction = m_BehaviourStateFSM.State.DefineDirection();
        if (direction == Vector2.zero)
            OnInputUp(direction);
        else
            OnDirectionReceived(direction);
    }
}
