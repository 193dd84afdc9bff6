/*
 * Ties a player's input, physics, animation and boosters together. Awake runs first and wires the
 * singletons and the event handlers. Initialize then configures the animator, the physic body, a
 * dodge booster and a bump booster from character data, plus a dash for human players. During
 * kickoff, direction input sets the desired direction at max speed. Releasing the input either
 * stops the body or, with a dash, keeps it running. Tackle results raise OnBumpEnemy and, on
 * success, fire the bump booster. Entering Ragdoll or Bumped drops the ball and schedules Reset,
 * which turns movement back on and sets the state to Run.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoveSystem : MonoBehaviour
{
    public UnityAction<Player> OnTackleOpponent = (Player _Player) => { };
    public UnityAction<Player> OnInterceptBall = (Player _Player) => { };
    public UnityAction<Player> OnBumpEnemy = (Player _Player) => { };

    /// <summary>
    /// Reads and writes go straight to the player's state, so they can trigger the player's
    /// state-change event.
    /// </summary>
    public MoveState State
    {
        get
        {
            return m_Player.State;
        }
        set
        {
            m_Player.State = value;
        }
    }

    [SerializeField]
    private GameObject m_RagdollPrefab;

    [HideInInspector]
    public PhysicBody m_PhysicBody;

    [HideInInspector]
    public Booster m_DodgeBooster;
    [HideInInspector]
    public Booster m_BumpBooster;

    private StateDurationData m_StateDuration;

    private RagDoll m_RagDoll;
    private Player m_Player;
    private Ball m_Ball;

    private FSMManager m_FsmManager;
    private PoolManager m_PoolManager;
    private DodgeDetector m_DodgeDetector;
    private AnimatorController m_AnimatorController;

    private Dash m_Dash;

    public void Initialize(PlayerType _PlayerType, CharacterData _CharacterData, UserCollisionProfil _CollisionProfil = UserCollisionProfil.Standard)
    {
        // The dash duration, the bump duration and the ragdoll duration are all read from this
        // data later.
        m_StateDuration = _CharacterData.m_StateDurationCaracs;

        Controller _Controller = GetComponent<Controller>();
        _Controller.OnDirectionReceived += OnDirectionReceived;
        _Controller.OnInputUp += OnInputUp;

        m_AnimatorController = GetComponent<AnimatorController>();
        m_AnimatorController.Initialize(_CharacterData.m_StateTransitionCaracs);
        // m_Player comes from Awake, so Initialize must run after it; only human players dance
        // when idle.
        m_AnimatorController.DanceOnIdle = (m_Player.PlayerType == PlayerType.Human);

        // Movement stays off until Reset, the only method in this class that turns it back on.
        m_PhysicBody.MovementActive = false;
        m_PhysicBody.Initialize(_CharacterData.m_MovementCaracs, _CharacterData.m_BumpCaracs, _CollisionProfil);

        m_DodgeBooster = new Booster(m_PhysicBody, _CharacterData.m_DodgeBoosterData.m_Speed, _CharacterData.m_DodgeBoosterData.m_IsBoostActive);
        m_BumpBooster = new Booster(m_PhysicBody, _CharacterData.m_BumpBoosterData.m_Speed, _CharacterData.m_BumpBoosterData.m_IsBoostActive);

        GetComponent<PlayerFxController>().Initialize(_CharacterData.m_BumpBoosterData, _CharacterData.m_DodgeBoosterData);

        // Other player types keep m_Dash null, which OnInputUp uses to choose how to stop.
        if (_PlayerType == PlayerType.Human)
            m_Dash = new Dash(m_PhysicBody, GetComponent<PlayerFxController>(), _Controller, m_StateDuration.m_DashDuration);
    }

    private void Awake()
    {
        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;

        m_Player = GetComponent<Player>();
        m_PhysicBody = GetComponentInChildren<PhysicBody>();
        m_DodgeDetector = GetComponent<DodgeDetector>();

        m_PoolManager = SingletonMB<PoolManager>.Instance;

        m_Player.OnStateChange += OnStateChanged;
        m_PhysicBody.OnTackleResult += OnTackleResult;
        m_PhysicBody.OnBallInterception += OnBallInterception;
        m_PhysicBody.OnCollisionAnyDirection += OnCollisionFromAnyDirection;

        m_DodgeDetector.OnDodge += OnDodge;
    }

    private void OnDodge(Player _Dodger)
    {

    }

    private void OnBallInterception(CollisionData _CollisionData, PlayerType _InterceptorType)
    {
        OnInterceptBall(m_Player);
    }

    private void OnCollisionFromAnyDirection(CollisionData _CollisionData)
    {
        OnTackleOpponent(m_Player);
    }

    private void OnTackleResult(CollisionData _CollisionData, TackleResult _Result)
    {
        // Nothing still counts as bumping an enemy but gives no boost; other results are ignored.
        switch (_Result)
        {
            case TackleResult.Success:
            case TackleResult.SuccessInterception:
            case TackleResult.Nothing:
                OnBumpEnemy(m_Player);

                if (_Result != TackleResult.Nothing)
                    m_BumpBooster.Active();
                break;
        }
    }

    private void OnDirectionReceived(Vector2 _Direction)
    {
        if (m_FsmManager.currentPhase == GamePhase.KICKOFF)
        {
            // Input outside kickoff leaves the desired movement unchanged.
            m_PhysicBody.DesiredSpeed = m_PhysicBody.MaxSpeed;
            m_PhysicBody.DesiredDirection = new Vector3(_Direction.x, 0, _Direction.y);
        }
    }

    private void OnInputUp(Vector2 _ScreenPos)
    {
        // With auto-run on, releasing the input keeps the last desired direction and speed.
        if (SROptions.Current.AutoRun)
            return;

        if (m_Dash == null)
        {
            // Without a dash, releasing the input stops the body.
            m_PhysicBody.DesiredDirection = Vector3.zero;
            m_PhysicBody.DesiredSpeed = 0;
        }
        else
        {
            // With a dash, the body keeps its current heading at max speed after release.
            m_PhysicBody.DesiredDirection = m_PhysicBody.Direction;
            m_PhysicBody.DesiredSpeed = m_PhysicBody.MaxSpeed;
        }
    }

    private void OnStateChanged(MoveState _State)
    {
        if (_State == State)
            return;

        switch (_State)
        {
            case MoveState.Ragdoll:
                m_Ball.CheckDropBall(m_Player);
                SetUpRagDoll(m_Player);
                m_Player.Respawn(false);

                // Invoke finds Reset by its string name, so renaming the method would stop the
                // recovery without a compile error.
                Invoke("Reset", m_StateDuration.m_RagDollDuration);
                break;

            case MoveState.Bumped:
                m_Ball.CheckDropBall(m_Player);
                // A bump drops the ball but skips the ragdoll and the respawn.
                Invoke("Reset", m_StateDuration.m_BumpDuration);
                break;
        }
    }

    public void Reset()
    {
        m_PhysicBody.MovementActive = true;
        // The state always returns to Run; during kickoff the animator then rewrites it to fit the
        // actual speed.
        m_Player.State = MoveState.Run;
    }

    private void SetUpRagDoll(Player _Player)
    {
        // The ragdoll pool is created with 12 instances the first time any ragdoll is needed.
        if (!m_PoolManager.HasPool(Constants.Pool.c_RagDollPool))
            m_PoolManager.CreatePool(Constants.Pool.c_RagDollPool, m_RagdollPrefab, 12);

        m_RagDoll = m_PoolManager.GetInstance("ragdoll").GetComponent<RagDoll>();
        m_RagDoll.SkinController.InitializeCharacterSkin(_Player.SkinController.ColorData, _Player.SkinController.SkinData);

        // The ragdoll spawns 7 units above the player, with the same rotation.
        m_RagDoll.transform.position = transform.position + Vector3.up * 7;
        m_RagDoll.transform.rotation = transform.rotation;
        // The launch velocity is the bump direction times the current speed: a direction of
        // (1,0,0) at speed 6 gives (6,0,0).
        m_RagDoll.Initialize(m_PhysicBody.BumpDirection * m_PhysicBody.Speed);
        // The ragdoll is scaled to three times the player's size.
        m_RagDoll.transform.localScale = transform.localScale * 3;
    }
}
