using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The match ball. Free at the kick-off spot until a player reaches it, then carried by its holder
/// until a tackle frees it where the holder stood, or the holder crosses the other team's goal
/// line. Team A attacks towards +z.
/// </summary>
public class Ball : SingletonMB<Ball>
{
    /// <summary>
    /// Squared distance within which a free ball is picked up (10 units).
    /// </summary>
    private const float c_SqrPickUpDistance = 100f;

    /// <summary>
    /// The pitch (Constants.Pitch): x within plus or minus m_PitchSizeX, goal lines at plus or
    /// minus m_PitchSizeZ, end zones out to half of m_PitchLength.
    /// </summary>
    public float m_PitchSizeX = 311;
    public float m_PitchSizeZ = 500;
    public float m_PitchLength = Constants.Pitch.c_Lenght;

    /// <summary>
    /// The yard position runs from 0 on team A's goal line to 100 on team B's.
    /// </summary>
    public UnityAction<Player, Player, float> OnBallHolderChange = (Player _Holder, Player _LastHolder, float _YardPosition) => { };
    public UnityAction<Team, Player> OnTouchDown = (Team _Team, Player _Scorer) => { };
    public UnityAction<bool> OnTrailEnable = (bool _IsActive) => { };

    private Player m_Holder;

    private FSMManager m_FsmManager;
    private GameModeManager m_GameModeManager;
    private PlayerManager m_PlayerManager;

    /// <summary>
    /// A last holder still in BallHolder goes back to Idle, since Player.State refuses Run and
    /// Sprint from BallHolder; the new holder goes to BallHolder.
    /// </summary>
    public Player Holder
    {
        get { return m_Holder; }
        set
        {
            if (m_Holder != null && m_Holder != value && m_Holder.State == MoveState.BallHolder)
                m_Holder.State = MoveState.Idle;

            ChangeHolder(value);
        }
    }

    private float YardPosition
    {
        get { return (transform.position.z + m_PitchSizeZ) / (2 * m_PitchSizeZ) * 100; }
    }

    private void Awake()
    {
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;
    }

    public bool IsBallHolder(Player _Player)
    {
        return m_Holder != null && m_Holder == _Player;
    }

    /// <summary>
    /// Frees the ball where the player stands when that player holds it. MoveSystem calls it while
    /// the holder turns Bumped or Ragdoll, so the holder's state is left to that change.
    /// </summary>
    public void CheckDropBall(Player _Player)
    {
        if (IsBallHolder(_Player))
        {
            transform.position = _Player.transform.position;
            ChangeHolder(null);
        }
    }

    /// <summary>
    /// Back to the kick-off spot with no holder.
    /// </summary>
    public void Reset()
    {
        transform.position = Vector3.zero;
        Holder = null;
    }

    private void ChangeHolder(Player _Holder)
    {
        Player lastHolder = m_Holder;
        m_Holder = _Holder;

        if (_Holder != null)
            _Holder.State = MoveState.BallHolder;

        OnTrailEnable(_Holder != null);
        OnBallHolderChange(_Holder, lastHolder, YardPosition);
    }

    private void Update()
    {
        if (m_Holder != null)
            transform.position = m_Holder.m_BallPosition != null ? m_Holder.m_BallPosition.position : m_Holder.transform.position;

        if (m_FsmManager.currentPhase != GamePhase.KICKOFF || !m_GameModeManager.GameMode.IsBallActive())
            return;

        if (m_Holder == null)
        {
            PickUp();
        }
        else if (m_Holder.Team == Team.A ? m_Holder.transform.position.z >= m_PitchSizeZ : m_Holder.transform.position.z <= -m_PitchSizeZ)
        {
            // The touchdown moves the game out of KICKOFF, so it is raised once.
            OnTouchDown(m_Holder.Team, m_Holder);
        }
    }

    /// <summary>
    /// The nearest player within reach who is neither bumped nor in ragdoll takes the free ball.
    /// </summary>
    private void PickUp()
    {
        Player nearest = null;
        float nearestSqrDistance = c_SqrPickUpDistance;
        var players = m_PlayerManager.GetPlayers();

        for (int i = 0; i < players.Count; i++)
        {
            float sqrDistance = players[i].SqrDistanceFrom(transform);
            if (sqrDistance <= nearestSqrDistance && players[i].State != MoveState.Bumped && players[i].State != MoveState.Ragdoll)
            {
                nearest = players[i];
                nearestSqrDistance = sqrDistance;
            }
        }

        if (nearest != null)
            Holder = nearest;
    }
}
