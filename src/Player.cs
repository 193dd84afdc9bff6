/*
 * Tracks a character's team, type and movement state, keeps its entry in the map current and moves
 * it back to a spawn point on request. Awake caches the ball singleton and child components. Start
 * registers and first updates the map entry. Update refreshes the entry only after the character
 * has moved more than one unit, and OnDestroy unregisters it.
 */
using UnityEngine;
using UnityEngine.Events;

public class Player : MappedObject
{
    /// <summary>
    /// Squared distance threshold of one unit, compared against sqrMagnitude so no square root is
    /// needed.
    /// </summary>
    private const float c_SqrMapOffset = 1f;

    [SerializeField]
    private Team m_Team;

    [SerializeField]
    private PlayerType m_PlayerType;

    /// <summary>
    /// Starts as an empty delegate so Invoke works even with no subscribers.
    /// </summary>
    public UnityAction<MoveState> OnStateChange = (MoveState _State) => { };
    [SerializeField]
    private MoveState m_State = MoveState.Idle;
    public bool IsLeader { get; set; }
    [HideInInspector]
    public PlayerLabel m_Label;
    [HideInInspector]
    public Transform m_SpawnPosition;
    [HideInInspector]
    public Transform m_BallPosition;
    [HideInInspector]
    public MoveSystem m_MoveSystem;
    [HideInInspector]
    public StatsRecorder m_StatsRecorder;
    private Ball m_Ball;
    private CharacterSkinController m_SkinController;
    private Vector3 m_LastPosition;

    public MoveState State
    {
        get => m_State;
        set
        {
            // A ball holder ignores Run and Sprint requests outright, and listeners are not told
            // about them.
            if (m_State == MoveState.BallHolder &&
                (value == MoveState.Run || value == MoveState.Sprint))
                return;

            // Listeners hear the requested state before the equality check, so re-assigning the
            // current state still fires the event.
            OnStateChange.Invoke(value);
            if (m_State == value)
                return;

            m_State = value;
        }
    }
    public Team Team
    {
        get => m_Team;
        set => m_Team = value;
    }
    public PlayerType PlayerType
    {
        get => m_PlayerType;
        set => m_PlayerType = value;
    }
    public CharacterSkinController SkinController
    {
        get => m_SkinController; 
        set => m_SkinController = value;
    }

    protected override void Awake()
    {
        base.Awake();
        m_Ball = SingletonMB<Ball>.Instance;
        m_SkinController = GetComponentInChildren<CharacterSkinController>();
        m_Transform = transform;
        m_MoveSystem = GetComponent<MoveSystem>();
        m_Label = GetComponentInChildren<PlayerLabel>(true);
    }

    private void Start()
    {
        RegisterMap();
        UpdateMap();
    }
    private void Update()
    {
        // For example, moving 0.8 units gives 0.64 and no refresh, while moving 1.2 units gives
        // 1.44, which refreshes the map and sets a new baseline.
        if ((m_Transform.position - m_LastPosition).sqrMagnitude > c_SqrMapOffset)
        {
            UpdateMap();
            m_LastPosition = m_Transform.position;
        }
    }
    private void OnDestroy()
    {
        UnregisterMap();
    }

    public void Respawn(bool _FirstSpawn = false)
    {
        Vector3 l_SpawnPosition = m_SpawnPosition.position;
        // Applies only for this cohort string, team A and a non-first spawn: the spawn is 100
        // units behind the ball on z at a random x between minus and plus m_PitchSizeX. For
        // example, with a pitch length of 200 and the ball at z -20, -120 is clamped to -50.
        if (DalmevanSauce.GetPlayerCohort() == "With_AB_AllySpawnCloser" &&
            Team == Team.A && !_FirstSpawn)
        {
            l_SpawnPosition = m_Ball.transform.position.Flat() - Vector3.forward * 100f;
            l_SpawnPosition.z = Mathf.Max(l_SpawnPosition.z, 
                -m_Ball.m_PitchLength/2f + 50f);
            l_SpawnPosition.x = Random.Range(-m_Ball.m_PitchSizeX, 
                m_Ball.m_PitchSizeX);
        }
        // Zeroing speed before the teleport keeps the body from carrying its old momentum from the
        // new point.
        m_MoveSystem.m_PhysicBody.Speed = 0f;
        m_Transform.position = l_SpawnPosition;
    }

    public float SqrDistanceFrom(Transform _Target)
    {
        return Vector3.SqrMagnitude(_Target.transform.position - m_Transform.position);
    }
    public float SqrDistanceFrom(Vector3 _TargetPosition)
    {
        return Vector3.SqrMagnitude(_TargetPosition - m_Transform.position);
    }


    private void OnTriggerEnter(Collider _Collision)
    {
        // Only the user (PlayerType.Human) picks up collectables.
        if (m_PlayerType != PlayerType.Human)
            return;
        // Colliders without a Collectable are skipped by the null-conditional call.
        _Collision.transform.GetComponent<Collectable>()?.Collect(this);
    }


}
