/*
 * Moves a player sphere each fixed step and resolves contacts with nearby bodies found through
 * MapManager. FixedUpdate detects collisions before it hands rotation and movement to Physic. The
 * movement limits that those steps use are rewritten by OnStateChanged whenever the Player
 * switches MoveState. A detected contact builds a CollisionData for each side and runs OnCollision
 * on both bodies, which sorts the hit into ally, back, weaker, equal or stronger front cases. Each
 * case lets the selected CollisionProfil react and then raises the matching public event, so
 * Initialize, which picks the profile, must run before contacts occur.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SphereCollider))]
public class PhysicBody : MonoBehaviour
{
    private Player m_Player = null;
    private MapManager m_MapManager = null;
    private Ball m_Ball = null;
    /// <summary>
    /// Buffer that FindEntities refills by ref on every query. Awake creates it once and it is
    /// reused after that.
    /// </summary>
    private System.Collections.Generic.List<GameObject> m_MapBuffer = null;

    /// <summary>
    /// Only a cache: the BallHolder getter overwrites it from Ball.Instance on each read.
    /// </summary>
    [SerializeField] private bool m_BallHolder = false;

    [Header("Collision")]
    [SerializeField] private float m_CollisionRadius = 0.0f;
    [SerializeField] private LayerMask m_CollisionLayer = default;
    [SerializeField] private bool m_CollisionActive = false;
    [SerializeField] private bool m_MovementActive = false;
    [SerializeField] private bool m_RotationActive = false;

    [Header("Movement")]
    [SerializeField] private Vector3 m_Velocity = Vector3.zero;
    [SerializeField] private float m_Speed = 0.0f;
    [SerializeField] private float m_DesiredSpeed = 0.0f;
    [SerializeField] private float m_AngularSpeed = 0.0f;
    [SerializeField] private float m_Acceleration = 0.0f;
    [SerializeField] private float m_Deceleration = 0.0f;
    [SerializeField] private Vector3 m_Direction = Vector3.zero;
    [SerializeField] private Vector3 m_DesiredDirection = Vector3.zero;
    [SerializeField] private Vector3 m_BumpDirection = Vector3.zero;
    [SerializeField] private float m_BumpSpeed = 0.0f;

    [Header("Limits")]
    [SerializeField] private float m_MinSpeed = 0.0f;
    [SerializeField] private float m_MinAngularSpeed = 0.0f;
    [SerializeField] private float m_MaxSpeed = 0.0f;
    [SerializeField] private float m_MaxAngularSpeed = 0.0f;
    /// <summary>
    /// Keeps the top speed from the movement data without the random offset that Initialize gives
    /// MaxSpeed.
    /// </summary>
    [SerializeField] private float m_OverallMaxSpeed = 0.0f;

    [Header("Bump Strength")]
    [SerializeField] private float m_LightBumpStrength = 0.0f;
    [SerializeField] private float m_StrongBumpStrength = 0.0f;

    /// <summary>
    /// Set by Initialize and read by OnStateChanged. A state change handled before Initialize would
    /// apply default values.
    /// </summary>
    private MovementCaracData m_MoveCaracs = default;

    /// <summary>
    /// Maps each selectable profile to an instance built with this body; only two keys exist.
    /// </summary>
    private System.Collections.Generic.Dictionary<UserCollisionProfil, CollisionProfil> m_CollisionProfils = null;
    /// <summary>
    /// Active profile chosen in Initialize; every bump handler calls through it.
    /// </summary>
    private CollisionProfil m_CollisionProfil = null;

    /// <summary>
    /// The events start as empty delegates, so they can be raised without a null check when nobody
    /// has subscribed.
    /// </summary>
    public UnityAction<CollisionData, PlayerType> OnBallInterception = delegate (CollisionData _CollisionData, PlayerType _InterceptorType) { };
    public UnityAction<CollisionData> OnCollisionAnyDirection = delegate (CollisionData _CollisionData) { };
    public UnityAction<CollisionData, TackleResult> OnTackleResult = delegate (CollisionData _CollisionData, TackleResult _Result) { };
    public UnityAction<CollisionData> OnCollisionBack = delegate (CollisionData _CollisionData) { };
    public UnityAction<CollisionData> OnCollisionFrontInferior = delegate (CollisionData _CollisionData) { };
    public UnityAction<CollisionData> OnCollisionFrontSuperior = delegate (CollisionData _CollisionData) { };
    public UnityAction<CollisionData, MoveState> OnCollisionFrontEqual = delegate (CollisionData _CollisionData, MoveState _State) { };
    public UnityAction<PhysicBody, CollisionData> OnBodyEnter = delegate (PhysicBody _Collision, CollisionData _CollisionData) { };

    public UnityAction<bool> OnMovementActiveChange = delegate (bool _IsActive) { };

    /// <summary>
    /// Forwards to Player, so the state is stored on the Player component, not here.
    /// </summary>
    public MoveState State
    {
        get { return m_Player.State; }
        set { m_Player.State = value; }
    }

    public Player Player
    {
        get { return m_Player; }
        set { m_Player = value; }
    }

    public bool BallHolder
    {
        get
        {
            // Asks Ball.Instance again on every read and stores the answer in m_BallHolder.
            m_BallHolder = Ball.Instance.IsBallHolder(m_Player);
            return m_BallHolder;
        }
    }

    public bool MovementActive
    {
        get { return m_MovementActive; }
        set
        {
            m_MovementActive = value;
            // Raised on every assignment, even when the value does not change.
            OnMovementActiveChange(value);
        }
    }

    public bool RotationActive
    {
        get { return m_RotationActive; }
        set { m_RotationActive = value; }
    }

    public bool CollisionActive
    {
        get { return m_CollisionActive; }
        set { m_CollisionActive = value; }
    }

    public Vector3 Velocity
    {
        get
        {
            // Recomputes and caches the step displacement on each read. Example: Direction
            // (1,0,0), Speed 10, zero BumpDirection and deltaTime 0.02 give (0.2,0,0).
            m_Velocity = (Direction * Speed + BumpDirection * BumpSpeed) * Time.deltaTime;
            return m_Velocity;
        }
    }

    public float Speed
    {
        get { return m_Speed; }
        set { m_Speed = value; }
    }

    public float DesiredSpeed
    {
        get { return m_DesiredSpeed; }
        // Clamps to the limits in force at assignment time. With MinSpeed 0 and MaxSpeed 8,
        // setting 12 stores 8. Later changes to the limits do not re-clamp it.
        set { m_DesiredSpeed = Mathf.Clamp(value, MinSpeed, MaxSpeed); }
    }

    public float BumpSpeed
    {
        get { return m_BumpSpeed; }
        set { m_BumpSpeed = value; }
    }

    public float Acceleration
    {
        get { return m_Acceleration; }
        set { m_Acceleration = value; }
    }

    public float Deceleration
    {
        get { return m_Deceleration; }
        set { m_Deceleration = value; }
    }

    public float AngularSpeed
    {
        get
        {
            // Turning slows as speed rises. Example: angular limits 2 and 10 with speed limits 0
            // and 8 give 10-(2+4*8/8)=4 at Speed 4, 8 at Speed 0, and 0 at Speed 8, which is
            // clamped to 2. MaxSpeed must differ from MinSpeed, or the divisor is zero.
            float speedModifier = MaxAngularSpeed -
                (MinAngularSpeed + Speed * (MaxAngularSpeed - MinAngularSpeed) / (MaxSpeed - MinSpeed));

            // The getter always replaces whatever the setter stored with this clamped value.
            m_AngularSpeed = Mathf.Clamp(speedModifier, MinAngularSpeed, MaxAngularSpeed);
            return m_AngularSpeed;
        }
        set { m_AngularSpeed = value; }
    }

    public float MinAngularSpeed
    {
        get { return m_MinAngularSpeed; }
        set { m_MinAngularSpeed = value; }
    }

    public float MinSpeed
    {
        get { return m_MinSpeed; }
        set { m_MinSpeed = value; }
    }

    public float MaxAngularSpeed
    {
        get { return m_MaxAngularSpeed; }
        set { m_MaxAngularSpeed = value; }
    }

    public float MaxSpeed
    {
        get { return m_MaxSpeed; }
        set { m_MaxSpeed = value; }
    }

    public float OverallMaxSpeed
    {
        get { return m_OverallMaxSpeed; }
        set { m_OverallMaxSpeed = value; }
    }

    public Vector3 BumpDirection
    {
        get { return m_BumpDirection; }
        set { m_BumpDirection = value; }
    }

    public Vector3 Direction
    {
        get { return m_Direction; }
        set { m_Direction = value; }
    }

    public Vector3 DesiredDirection
    {
        get { return m_DesiredDirection; }
        set { m_DesiredDirection = value; }
    }

    /// <summary>
    /// No setter here; only Initialize fills the bump strengths.
    /// </summary>
    public float LightBumpStrength
    {
        get { return m_LightBumpStrength; }
    }

    public float StrongBumpStrength
    {
        get { return m_StrongBumpStrength; }
    }

    public float ColliderRadius
    {
        get { return m_CollisionRadius; }
        set { m_CollisionRadius = value; }
    }

    /// <summary>
    /// NORMAL limits hits by distance plus velocity and stops at the first one. EXPLOSION skips the
    /// distance test and goes on through every body found.
    /// </summary>
    public enum ECollisionType
    {
        NORMAL = 0,
        EXPLOSION,
    };

    private void Awake()
    {
        // Requires a Player on the same GameObject, because the state subscription below
        // dereferences it at once.
        m_Player = GetComponent<Player>();
        m_MapManager = MapManager.Instance;
        m_Ball = Ball.Instance;

        m_MapBuffer = new System.Collections.Generic.List<GameObject>();

        m_Player.OnStateChange += OnStateChanged;

        m_CollisionProfils = new System.Collections.Generic.Dictionary<UserCollisionProfil, CollisionProfil>
        {
            { UserCollisionProfil.Standard, new StandardCollision(this) },
            { UserCollisionProfil.NeverSlowDown, new NeverSlowDownCollision(this) },
        };
    }

    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _PitchPosition)
    {
        // Resizes this body's collider on every change of ball possession, whether this body holds
        // the ball or not. It is subscribed only in one cohort; see Initialize.
        ColliderRadius = DefineColliderRadius(m_Player, _Holder);
    }

    private void OnStateChanged(MoveState _State)
    {
        // Returns without changes when the incoming state equals State as read from Player.
        if (_State == State) return;

        switch (_State)
        {
            // Bumped leaves MovementActive and the speeds as they were, so BumpSpeed still feeds
            // Velocity.
            case MoveState.Bumped:
                RotationActive = false;
                CollisionActive = false;
                break;

            // Ragdoll turns off all three switches.
            case MoveState.Ragdoll:
                CollisionActive = false;
                RotationActive = false;
                MovementActive = false;
                break;

            // Unlike Sprint, this leaves MinSpeed as it was.
            case MoveState.Run:
                RotationActive = true;
                CollisionActive = true;

                // Reloading MaxSpeed from the data drops the random offset that Initialize
                // applied.
                MaxSpeed = m_MoveCaracs.m_MaxSpeed;
                Acceleration = m_MoveCaracs.m_Acceleration;

                MinAngularSpeed = m_MoveCaracs.m_AngularSpeedMin;
                MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedMax;

                // Clearing BumpSpeed removes any leftover bump push from Velocity.
                BumpSpeed = 0.0f;
                break;

            case MoveState.Sprint:
                RotationActive = true;
                CollisionActive = true;

                MinSpeed = 0.0f;
                MaxSpeed = m_MoveCaracs.m_MaxSpeed;

                Acceleration = m_MoveCaracs.m_Acceleration;
                MinAngularSpeed = m_MoveCaracs.m_AngularSpeedMin;
                MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedMax;

                BumpSpeed = 0.0f;
                break;

            // With the ball, the minimum and maximum angular speeds are equal. AngularSpeed then
            // computes 0 and clamps it up to that one value, so turning speed no longer depends on
            // speed.
            case MoveState.BallHolder:
                RotationActive = true;
                CollisionActive = true;

                MinSpeed = 0.0f;
                MaxSpeed = m_MoveCaracs.m_MaxSpeedWithBall;

                Acceleration = m_MoveCaracs.m_AccelerationWithBall;
                MinAngularSpeed = m_MoveCaracs.m_AngularSpeedWithBall;
                MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedWithBall;

                BumpSpeed = 0.0f;
                break;

            // Idle only restores MaxSpeed and the switches; acceleration and the angular limits
            // keep their last values.
            case MoveState.Idle:
                MaxSpeed = m_MoveCaracs.m_MaxSpeed;
                RotationActive = true;
                CollisionActive = true;
                MovementActive = true;
                break;

            // Any state not listed disables rotation, collision and movement.
            default:
                RotationActive = false;
                CollisionActive = false;
                MovementActive = false;
                break;
        }
    }

    public void Initialize(MovementCaracData _MovementCaracData, BumpCaracData _BumpCaracData, UserCollisionProfil _CollisionProfil = UserCollisionProfil.Standard)
    {
        m_MoveCaracs = _MovementCaracData;

        // Ball-holder collider resizing is hooked up only when the cohort string equals this
        // value. Otherwise the radius stays at the medium value set below.
        if (DalmevanSauce.GetPlayerCohort() == "With_AB_CollisionForgiving")
        {
            Ball.Instance.OnBallHolderChange += OnBallHolderChange;
        }

        ColliderRadius = Constants.ColliderData.c_MediumRadius;

        MinAngularSpeed = _MovementCaracData.m_AngularSpeedMin;
        MaxAngularSpeed = _MovementCaracData.m_AngularSpeedMax;
        MinSpeed = 0;
        OverallMaxSpeed = _MovementCaracData.m_MaxSpeed;

        Deceleration = _MovementCaracData.m_Deceleration;

        // Randomizes the top speed of each body around the data value. If the offset constant were
        // 1 and m_MaxSpeed 10, MaxSpeed would land between 9 and 11.
        MaxSpeed = UnityEngine.Random.Range(_MovementCaracData.m_MaxSpeed - Constants.MoveSystem.c_MaxSpeedRandom, _MovementCaracData.m_MaxSpeed + Constants.MoveSystem.c_MaxSpeedRandom);

        // Indexing throws KeyNotFoundException for a profile value with no entry in
        // m_CollisionProfils.
        m_CollisionProfil = m_CollisionProfils[_CollisionProfil];

        m_LightBumpStrength = _BumpCaracData.m_LightBumpStrength;
        m_StrongBumpStrength = _BumpCaracData.m_StrongBumpStrength;
    }
    private void FixedUpdate()
    {
        // Collision runs before Rotate and Move, so it uses the m_Velocity from the last read of
        // Velocity.
        CollisionDetection();
        Physic.Rotate(this);
        Physic.Move(this);
    }

    private float DefineColliderRadius(Player _Player, Player _BallHolder)
    {
        bool isThisPlayerTeamA = _Player.Team == Team.A;
        bool isThisPlayerHuman = _Player.PlayerType == PlayerType.Human;

        // A holder gets small if human, medium if on team A and large otherwise. A non-holder gets
        // large if human, small if not on team A and large otherwise. Example: an AI player on
        // team B who does not hold the ball gets small.
        if (_Player == _BallHolder)
        {
            if (isThisPlayerHuman)
            {
                return Constants.ColliderData.c_SmallRadius;
            }
            if (isThisPlayerTeamA)
            {
                return Constants.ColliderData.c_MediumRadius;
            }

            return Constants.ColliderData.c_LargeRadius;
        }

        if (isThisPlayerHuman)
        {
            return Constants.ColliderData.c_LargeRadius;
        }
        if (!isThisPlayerTeamA)
        {
            return Constants.ColliderData.c_SmallRadius;
        }

        return Constants.ColliderData.c_LargeRadius;
    }

    private void CollisionDetection()
    {
        // Uses the cached displacement length as the margin for the step speed.
        CollisionDetection(ColliderRadius, m_Velocity.magnitude);
    }

    private void CollisionDetection(float _Radius, float _VelMag, bool _AffectSelf = true, ECollisionType _CollisionType = ECollisionType.NORMAL)
    {
        // Pads the query radius by 8 units and, for NORMAL, by the step speed, then squares it
        // before the map query. Example: radius 1 and speed 0.5 give 9.5, passed as 90.25.
        float radius = _Radius + 8.0f;
        if (_CollisionType == ECollisionType.NORMAL)
        {
            radius += _VelMag;
        }
        radius *= radius;

        // Returns before filling the buffer when the map reports nothing in range.
        if (!m_MapManager.IsEntityPresent(gameObject, transform.position, radius)) return;

        m_MapManager.FindEntities(gameObject, transform.position, radius, ref m_MapBuffer);

        for (int i = 0; i < m_MapBuffer.Count; i++)
        {
            PhysicBody body = m_MapBuffer[i].GetComponent<PhysicBody>();
            if (body == null) continue;
            // Self is skipped only when _AffectSelf is false.
            if (body == this && !_AffectSelf) continue;

            // Both bodies must have collision enabled. Bumped, Ragdoll and unlisted states turn it
            // off.
            if (!CollisionActive || !body.CollisionActive) continue;

            var directionTarget = body.transform.position - transform.position;
            if (_CollisionType == ECollisionType.NORMAL)
            {
                // Exact contact test for NORMAL: the centers must lie within the two radii plus
                // this body's step speed.
                if (directionTarget.magnitude > (_Radius + body.ColliderRadius + _VelMag))
                    continue;
            }

            // Only bodies within 30 degrees of this body's own step direction pass.
            if (Vector3.Angle(m_Velocity, directionTarget) > 30.0f)
            {
                continue;
            }

            // The summed velocities and a contact point on this body's surface, facing the other
            // body, go into both CollisionData objects. The reverse one swaps the two roles.
            Vector3 velocityCollision = m_Velocity + body.m_Velocity;
            Vector3 direction = body.transform.position - transform.position;
            Vector3 point = transform.position + direction.normalized * _Radius;

            CollisionData collisionData = Physic.CreateCollisionData(this, body, point, velocityCollision);
            CollisionData collisionDataReverse = Physic.CreateCollisionData(body, this, point, velocityCollision);

            if (_AffectSelf)
            {
                // This body reacts first, then the other body with the mirrored data.
                OnBodyEnter(body, collisionData);
                OnCollision(body, collisionData);
            }

            body.OnBodyEnter(this, collisionDataReverse);
            body.OnCollision(this, collisionDataReverse);

            // NORMAL stops after the first body that passes every test, so each step handles at
            // most one contact.
            if (_CollisionType == ECollisionType.NORMAL)
            {
                break;
            }
        }
    }

    private void OnCollision(PhysicBody _Collision, CollisionData _CollisionData)
    {
        // A non-ally hit always runs the any-direction handler before the directional case.
        if (!_CollisionData.IsAllyCollision)
        {
            OnBumpFromAnyDirection(_CollisionData);
        }

        if (_CollisionData.IsAllyCollision)
        {
            OnAllyContact(_CollisionData);
        }
        else
        {
            // Directional cases apply only when ThisPlayer is attacking. Otherwise the hit is
            // treated as coming from behind and ends in Failure.
            if (_CollisionData.ThisPlayer.IsPlayerAttacking)
            {
                if (IsStateStronger(_CollisionData))
                {
                    OnBumpFrontSuperior(_CollisionData);
                }
                else
                {
                    // For equal states the result depends on this body's own State: Sprint wins
                    // and Run draws. Any other state adds no tackle result beyond the
                    // any-direction handling.
                    if (IsStateEqual(_CollisionData))
                    {
                        if (State == MoveState.Sprint)
                        {
                            OnBumpFrontEqualSprint(_CollisionData);
                            OnBumpSuccess(_CollisionData, TackleResult.Success);
                        }
                        else if (State == MoveState.Run)
                        {
                            OnBumpFrontEqualRun(_CollisionData);
                            OnBumpDraw(_CollisionData);
                        }
                    }
                    else
                    {
                        // A weaker attacker gets the inferior reaction and then a Failure result.
                        OnBumpFrontInferior(_CollisionData);
                        OnBumpFailure(_CollisionData);
                    }
                }
            }
            else
            {
                OnBumpBack(_CollisionData);
                OnBumpFailure(_CollisionData);
            }
        }
    }

    private void OnBumpFromAnyDirection(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpFromAnyDirection(_CollisionData, Player.PlayerType);
        OnCollisionAnyDirection(_CollisionData);

        if (m_Player.PlayerType == PlayerType.Human)
        {
            // Only the human player's body shakes the camera.
            CameraShake.Instance.Shake(CameraShake.ShakePower.Heavy);
        }
    }

    private void OnBumpSuccess(CollisionData _CollisionData, TackleResult _Result)
    {
        m_CollisionProfil.OnBumpSuccess(_CollisionData, _Result, Player.PlayerType);
        OnTackleResult(_CollisionData, _Result);
    }

    private void OnBumpFrontSuperior(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpFrontSuperior(_CollisionData, Player.PlayerType);
        // A superior front hit reports Success through CheckBallInterception, or
        // SuccessInterception when the hit player holds the ball.
        CheckBallInterception(_CollisionData, Player.PlayerType);
        OnCollisionFrontSuperior(_CollisionData);
    }

    private void OnBumpFrontEqualSprint(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpFrontEqualSprint(_CollisionData, Player.PlayerType);
        OnCollisionFrontEqual(_CollisionData, MoveState.Sprint);
    }

    private void OnBumpDraw(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpDraw(_CollisionData, Player.PlayerType);
        OnTackleResult(_CollisionData, TackleResult.Draw);
    }

    private void OnBumpFrontEqualRun(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpFrontEqualRun(_CollisionData, Player.PlayerType);
        OnCollisionFrontEqual(_CollisionData, MoveState.Run);
    }

    private void OnBumpFailure(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpFailure(_CollisionData, Player.PlayerType);
        OnTackleResult(_CollisionData, TackleResult.Failure);
    }

    private void OnBumpFrontInferior(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpFrontInferior(_CollisionData, Player.PlayerType);
        OnCollisionFrontInferior(_CollisionData);
    }

    private void OnBumpBack(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpBack(_CollisionData, Player.PlayerType);
        OnCollisionBack(_CollisionData);
    }

    private void OnAllyContact(CollisionData _CollisionData)
    {
        m_CollisionProfil.OnBumpAlly(_CollisionData, Player.PlayerType);
    }

    private bool CheckBallInterception(CollisionData _CollisionData, PlayerType _InterceptorType)
    {
        // Hitting a player without the ball gives a plain Success and no interception event.
        if (!_CollisionData.CollidedPlayer.IsBallHolder)
        {
            OnBumpSuccess(_CollisionData, TackleResult.Success);
            return false;
        }

        // The profile acts on the ball before the interception and success events are raised.
        m_CollisionProfil.OnBumpBallHolder(_CollisionData, Player, m_Ball);
        OnBallInterception(_CollisionData, _InterceptorType);
        OnBumpSuccess(_CollisionData, TackleResult.SuccessInterception);

        return true;
    }

    private bool IsStateStronger(CollisionData _CollisionData)
    {
        // For an enum with the default int backing, GetHashCode equals the underlying value.
        // MoveState is therefore compared by declared value, so a state with a higher value beats
        // a lower one.
        return _CollisionData.ThisPlayer.State.GetHashCode() > _CollisionData.CollidedPlayer.State.GetHashCode();
    }

    private bool IsStateEqual(CollisionData _CollisionData)
    {
        return _CollisionData.ThisPlayer.State == _CollisionData.CollidedPlayer.State;
    }
}
