/*
 * Moves a camera rig made of this holder transform and a child Camera. Phase changes from
 * FSMManager snap both to fixed framings, then Update and FixedUpdate animate them each frame:
 * they follow the player during KICKOFF and GAMEPLAY, orbit and follow the ball during TOUCHDOWN
 * and OVERTIME, and spin during CARREER. The KICKOFF framing comes from the CameraData entry that
 * CameraIndex selects. SetUpBasicSettings caches that entry, so Awake must run it before any phase
 * event arrives.
 */
using UnityEngine;

public class MainCamera : SingletonMB<MainCamera>
{
    [Header("Caracteristics")] 
    public float m_SpeedMin = 1.5f;
    public float m_SpeedMax = 10f;
    /// <summary>
    /// Degrees per unscaled second that the holder turns around world up during TOUCHDOWN, OVERTIME
    /// and CARREER.
    /// </summary>
    public float m_TouchdownRotationSpeed;

    public float m_RotationSpeed;

    [Header("Look Direction")]
    private float m_LookDistanceDirection = 20;

    [SerializeField] private CameraData[] m_CameraSettings;
    /// <summary>
    /// Selects the m_CameraSettings entry; an index outside the array throws when
    /// SetUpBasicSettings reads it.
    /// </summary>
    [SerializeField] private int m_CameraIndex;
    /// <summary>
    /// Recomputed from the chosen settings rather than kept from the inspector: it is true when the
    /// entry's horizontal rotation is zero or negative, for example 0 or -30 but not 45. While it
    /// is true, FixedUpdate calls CameraLookAtDirection.
    /// </summary>
    [SerializeField] private bool m_CameraLookDirection;

    [HideInInspector] public Player m_Player;

    private Transform m_Transform;
    FSMManager m_FsmManager;
    Camera m_Camera;
    Ball m_Ball;
    ShopView m_ShopView;

    private Vector3 m_BasicLocalPosition;
    private Quaternion m_BasicLocalHolderRotation;
    private Quaternion m_BasicLocalRotation;
    [HideInInspector]
    public ParticuleSystemController m_FxRankUp;

    public int CameraIndex
    {
        get {  return m_CameraIndex;  }
        // Only refreshes the cached KICKOFF values and the look flag; the camera moves to them on
        // the next KICKOFF phase change.
        set 
        {
            m_CameraIndex = value;
            SetUpBasicSettings(m_CameraIndex);
        }
    }

    private void Awake()
    {
        m_Transform = transform;
        m_Camera = GetComponentInChildren<Camera>();
        // Cached before the event subscriptions so that a KICKOFF event already has valid values
        // to restore.
        SetUpBasicSettings(m_CameraIndex);
        m_RotationSpeed = 3.0f;
        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_ShopView = SingletonMB<ShopView>.Instance;
        m_FsmManager.onGamePhaseChanged += GamePhaseChange;
        m_FxRankUp = GetComponentInChildren<ParticuleSystemController>();

        m_ShopView.OnShopCategoryChange += OnShopCategoryChange;
    }

    private void OnShopCategoryChange(ShopView.EShopCategory _NewCategory, ShopView.EShopCategory _OldCategory)
    {
        // Category changes outside the SHOP phase are ignored; entering SHOP later reads
        // ShopView.CurrentCategory instead.
        if(m_FsmManager.currentPhase == GamePhase.SHOP)
        {
            SetCameraToShop(_NewCategory);
        }
     }

    private void SetUpBasicSettings(int _CameraIndex)
    {
        m_BasicLocalPosition = m_CameraSettings[_CameraIndex].m_Position;
		m_BasicLocalRotation = Quaternion.Euler(new Vector3(m_CameraSettings[_CameraIndex].m_VerticalRotation, 0, 0));
		m_BasicLocalHolderRotation = Quaternion.Euler(new Vector3(0, m_CameraSettings[_CameraIndex].m_HorizontalRotation, 0));
        m_CameraLookDirection = m_CameraSettings[_CameraIndex].m_HorizontalRotation <= 0;
    }

    private void SetCameraToShop(ShopView.EShopCategory? _Category = null)
    {
        // A null argument, as passed from the SHOP phase change, falls back to the category
        // ShopView currently shows; every category other than PITCH shares the default framing.
        if (_Category == null)
            _Category = m_ShopView.CurrentCategory;
        switch (_Category)
        {
            case ShopView.EShopCategory.PITCH:
                transform.rotation = Quaternion.Euler(0, 0, 0);
                transform.position = new Vector3(0, 209f, -603f);

                m_Camera.transform.localPosition = new Vector3(-1.0f, 5.8f, -78.7f);
                m_Camera.transform.localRotation = Quaternion.Euler(40.9f, 0, 0);
                break;

            default:
                transform.rotation = Quaternion.Euler(0, 180, 0);
                transform.position = new Vector3(0.9f, -1.4f, -411.5f);

                m_Camera.transform.localPosition = new Vector3(-1.0f, 5.8f, -78.7f);
                m_Camera.transform.localRotation = Quaternion.Euler(21.5f, 2.2f, 0);
                break;
        }

    }

    private void GamePhaseChange(GamePhase _Gamephase)
    {

        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:
            case GamePhase.SUBSCRIPTION:
                // Only the holder rotation is set here; the holder keeps whatever position it had
                // in the previous phase.
                transform.localRotation = Quaternion.Euler(0, 180, 0);

                m_Camera.transform.localPosition = new Vector3(-1.0f, 24.87f, -66);
                m_Camera.transform.localRotation = Quaternion.Euler(0.6f, 0, 0);
                break;

            case GamePhase.SHOP:
                SetCameraToShop();
                break;

            case GamePhase.CARREER:
                transform.rotation = Quaternion.Euler(0, 180, 0);
                transform.position = new Vector3(0.0f, 0.0f, -415.15f);

                m_Camera.transform.localPosition = new Vector3(0.0f, 7.5f, -42);
                m_Camera.transform.localRotation = Quaternion.Euler(30.7f, 0.2f, 0);
                break;

            case GamePhase.SUCCESS:
            case GamePhase.FAILURE:
                transform.rotation = Quaternion.Euler(0, 180, 0);
                transform.position = new Vector3(0, 0, -60);

                m_Camera.transform.localPosition = new Vector3(-1.0f, 4.0f, -155.8f);
                m_Camera.transform.localRotation = Quaternion.Euler(0, 2.2f, 0);
                break;

            case GamePhase.TOURNAMENT_VICTORY:
                transform.rotation = Quaternion.Euler(0, 180, 0);
                transform.position = new Vector3(0, 0, 54.4f);

                m_Camera.transform.localPosition = new Vector3(0, 30.62f, -38.9f);
                m_Camera.transform.localRotation = Quaternion.Euler(20.2f, 0, 0);
                break;

            case GamePhase.INTRO:
                transform.rotation = Quaternion.Euler(0, 93, 0);
                transform.position = new Vector3(110f, 0, 0);

                m_Camera.transform.localPosition = new Vector3(0, 6.0f, -15);
                m_Camera.transform.localRotation = Quaternion.Euler(5, 0, 0);
                break;

            // Any phase without its own case lands here, such as GAMEPLAY, TOUCHDOWN and OVERTIME.
            // The holder snaps to the ball, and the camera keeps its local x and z but takes
            // height 35 and pitch 10.
            default:
                transform.position = m_Ball.transform.position.Flat();
                transform.localRotation = Quaternion.Euler(0, 230, 0);
                Vector3 localPos = m_Camera.transform.localPosition;
                Quaternion localQuaternion = m_Camera.transform.localRotation;
                localPos.y = 35;
                localQuaternion = Quaternion.Euler(10, 0, 0);
                m_Camera.transform.localPosition = localPos;
                m_Camera.transform.localRotation = localQuaternion;
                break;

	        // Restores the framing cached by SetUpBasicSettings; the holder position is left to
	        // the player follow in FixedUpdate.
	        case GamePhase.KICKOFF:
                m_Transform.localRotation = m_BasicLocalHolderRotation;
                m_Camera.transform.localPosition = m_BasicLocalPosition;
                m_Camera.transform.localRotation = m_BasicLocalRotation;

                break;
        }
    }




    private void FixedUpdate()
    {
        if (m_Player)
        {
            if (GamePhase.KICKOFF == m_FsmManager.currentPhase || GamePhase.GAMEPLAY == m_FsmManager.currentPhase)
            {
                // Example with a 0.02 s fixed step: speed 10 gives a lerp factor of 0.2, closing a
                // fifth of the gap each step, while speed 1.5 gives 0.03.
                float speed = (m_Player.m_MoveSystem.m_PhysicBody.MovementActive) ? 
                    m_SpeedMax : m_SpeedMin;
                m_Transform.position = Vector3.Lerp(m_Transform.position,
                    m_Player.transform.position.Flat(), Time.fixedDeltaTime * speed);

                // CameraLookAtDirection returns early outside KICKOFF, so during GAMEPLAY only the
                // position follow runs.
                if (m_CameraLookDirection)
                {
                    CameraLookAtDirection();
                }
            }
        }
    }

    private void Update()
    {
        if (GamePhase.TOUCHDOWN == m_FsmManager.currentPhase || GamePhase.OVERTIME == m_FsmManager.currentPhase)
        {
            // Unscaled time keeps the orbit and the ball follow at the same pace when
            // Time.timeScale is lowered. Vector3.Lerp clamps its factor, so a frame longer than
            // 0.1 s snaps the holder onto the ball.
            m_Transform.rotation *= Quaternion.AngleAxis(Time.unscaledDeltaTime * m_TouchdownRotationSpeed, Vector3.up);
            m_Transform.position = Vector3.Lerp(m_Transform.position,
                m_Ball.transform.position.Flat(), Time.unscaledDeltaTime * m_SpeedMax);
        }
        if (GamePhase.CARREER == m_FsmManager.currentPhase)
        {
            m_Transform.rotation *= Quaternion.AngleAxis(Time.unscaledDeltaTime * m_TouchdownRotationSpeed, Vector3.up);
            
        }
    }

    private void CameraLookAtDirection()
    {
        if(GamePhase.KICKOFF != m_FsmManager.currentPhase)
        {
            return;
        }
        var direction = m_Player.m_MoveSystem.m_PhysicBody.DesiredDirection;

        // The desired direction is normalized, rotated by the holder yaw and scaled to
        // m_LookDistanceDirection. A zero direction normalizes to zero, which leaves the target at
        // the basic position.
        Vector3 directedTarget = m_BasicLocalPosition + m_BasicLocalHolderRotation * direction.normalized * m_LookDistanceDirection;
        // The factor is fixedDeltaTime times m_RotationSpeed times 0.3. Awake sets the speed to 3,
        // so a 0.02 s step closes 0.018 of the gap each step.
        m_Camera.transform.localPosition = Vector3.Lerp(m_Camera.transform.localPosition, directedTarget, Time.fixedDeltaTime * m_RotationSpeed * 0.3f);
    }
}
