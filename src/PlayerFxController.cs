/*
 * Turns one player's gameplay events into visual and haptic feedback. Initialize must run first:
 * it fetches the Player, PhysicBody, DodgeDetector, Controller and AnimatorController on this
 * object plus the FSMManager and FXManager singletons, then hooks every handler to their events.
 * Run and sprint particles follow the movement state. The direction arrow and dash gauge respond
 * to kickoff input from human players. Boosted tackles or dodges add the boost effect and a time
 * slow-down when the player's cohort matches.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerFxController : MonoBehaviour
{
    private FSMManager m_FsmManager;
    private Player m_Player;
    private PhysicBody m_PhysicBody;
    private DodgeDetector m_DodgeDetector;
    private Controller m_InputController;
    private BoosterData m_BumpBoosterData;
    private BoosterData m_DodgeBoosterData;

    private AnimatorController m_AnimatorController;
    private FXManager m_FxManager;

    [Header("Movement FX")]
    [SerializeField] private Transform m_DirectionArrow;
    [SerializeField] private Image m_DashJauge;
    [SerializeField] private Animator m_DashJaugeAnimator;
    [SerializeField] private ParticleSystem m_FxRunning;
    [SerializeField] private ParticleSystem m_FxSprinting;
    [SerializeField] private ParticleSystem m_FxOverSpeed;
    [SerializeField] private ParticleSystem m_FxBoosting;

    [Header("Collision FX")]
    [SerializeField] private GameObject m_FxCollision;

    /// <summary>
    /// Gauge fill per second of direction input. Image.fillAmount is clamped to 0–1, so an empty
    /// gauge fills in one second.
    /// </summary>
    private const float m_DashFillUpSpeed = 1.0f;

    public void Initialize( BoosterData _BumpBooster, BoosterData _DodgeBooster )
    {
        m_BumpBoosterData = _BumpBooster;
        m_DodgeBoosterData = _DodgeBooster;

        m_Player = GetComponent<Player>();
        m_PhysicBody = GetComponent<PhysicBody>();
        m_DodgeDetector = GetComponent<DodgeDetector>();
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_InputController = GetComponent<Controller>();
        m_AnimatorController = GetComponent<AnimatorController>();
        m_FxManager = SingletonMB<FXManager>.Instance;

        m_Player.OnStateChange += OnStateChanged;
        m_DodgeDetector.OnDodge += OnDodge;
        m_PhysicBody.OnCollisionAnyDirection += OnCollisionFromAnyDirection;
        m_PhysicBody.OnTackleResult += OnTackleResult;
        m_InputController.OnDirectionReceived += OnDirectionReceived;
        m_InputController.OnInputUp += OnInputUp;
        m_AnimatorController.OnOverSpeed += OnOverSpeed;

        // The arrow starts visible only for human players. Other players never get it re-enabled,
        // because OnDirectionReceived checks the same player type before calling ArrowRotation.
        m_DirectionArrow.gameObject.SetActive( m_Player.PlayerType == PlayerType.Human );
        m_FxOverSpeed.gameObject.SetActive( false );
    }

    public void DashJaugeDisplay( float _FillAmount )
    {
        m_DashJauge.fillAmount = _FillAmount;
    }

    public void DashReadyAnimation()
    {
        m_DashJaugeAnimator.Play( "IsReady" );
    }

    private void OnOverSpeed( bool _IsOverSpeed )
    {
        m_FxOverSpeed.gameObject.SetActive( _IsOverSpeed );
    }

    private void OnInputUp( Vector2 _ScreenPos )
    {
        m_DirectionArrow.gameObject.SetActive( false );
    }

    private void OnDirectionReceived( Vector2 _Direction )
    {
        if ( m_FsmManager.currentPhase == GamePhase.KICKOFF && m_Player.PlayerType == PlayerType.Human )
        {
            ArrowRotation();
        }
    }

    private void OnTackleResult( CollisionData _CollisionData, TackleResult _Result )
    {
        if ( _Result == TackleResult.Success || _Result == TackleResult.SuccessInterception )
        {
            // Both conditions are needed: the bump booster must be active, and DalmevanSauce must
            // report exactly the bump-boost cohort string.
            if ( m_BumpBoosterData.m_IsBoostActive && DalmevanSauce.GetPlayerCohort() == "WithBumpBoost" )
            {
                m_FxBoosting.Play();
                m_FxManager.SlowTime( 0.1f );
            }
        }
    }

    private void OnCollisionFromAnyDirection( CollisionData _CollisionData )
    {
        // Spawns a new collision effect for each collision, at the player's position with no
        // rotation.
        Instantiate( m_FxCollision, transform.position, Quaternion.identity );
    }

    private void OnDodge( Player _Dodger )
    {
        if ( m_DodgeBoosterData.m_IsBoostActive && DalmevanSauce.GetPlayerCohort() == "WithDodgeBoost" )
        {
            HapticFeedback.DoHaptic( HapticFeedback.HapticForce.Heavy );
            m_FxBoosting.Play();
            m_FxManager.SlowTime( 0.1f );
        }
    }

    private void OnStateChanged( MoveState _State )
    {
        // If the reported state equals the player's current State, nothing changes and the method
        // returns early.
        if ( _State == m_Player.State )
        {
            return;
        }

        // States not listed here leave both trail effects as they are.
        switch ( _State )
        {
            case MoveState.Bumped:
            case MoveState.Ragdoll:
                {
                    m_FxRunning.gameObject.SetActive( false );
                    m_FxSprinting.gameObject.SetActive( false );
                    break;
                }
            case MoveState.Run:
                {
                    m_FxRunning.gameObject.SetActive( true );
                    m_FxSprinting.gameObject.SetActive( false );
                    break;
                }
            case MoveState.Sprint:
            case MoveState.BallHolder:
                {
                    m_FxRunning.gameObject.SetActive( true );
                    m_FxSprinting.gameObject.SetActive( true );
                    break;
                }
        }
    }

    private void ArrowRotation()
    {
        m_DirectionArrow.gameObject.SetActive( true );

        m_DirectionArrow.transform.rotation = Quaternion.LookRotation( m_PhysicBody.DesiredDirection, Vector3.up );
        // LookRotation aims the arrow's forward axis along the desired direction, and this line
        // then adds a 90° turn about its local X axis.
        m_DirectionArrow.transform.rotation *= Quaternion.Euler( 90.0f, 0.0f, 0.0f );

        // The gauge grows once for each direction event during kickoff, scaled by that frame's
        // time.
        m_DashJauge.fillAmount += m_DashFillUpSpeed * Time.deltaTime;
    }
}
