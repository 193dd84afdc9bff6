/*
 * Sizes six box colliders into the walls, ceiling and floor of a box matching the pitch constants.
 * Any Player entering one of them is moved 10 units toward x = 0 and given a reversed bump. The
 * wire-cube gizmo previews the same box when debug display is on.
 */
using UnityEngine;

public class PitchLimit : MonoBehaviour
{
    private Vector3 m_PitchLimits;

    private BoxCollider[] m_Colliders;

    [SerializeField]
    private bool m_DisplayDebug;

    private void Awake()
    {
        // Expects at least six BoxColliders on this object and its children, in the order
        // Initialize indexes them.
        m_Colliders = GetComponentsInChildren<BoxCollider>();
        m_PitchLimits = new Vector3(Constants.Pitch.c_Width, Constants.Pitch.c_Height, Constants.Pitch.c_Lenght);

        Initialize(m_PitchLimits.x, m_PitchLimits.y, m_PitchLimits.z);
    }

    public void Initialize(float _X, float _Y, float _Z)
    {
        // Each wall is one unit thick and centred on a face; with a width of 20, colliders 0 and 1
        // sit at x = 10 and x = -10.
        m_Colliders[0].center = Vector3.right * _X / 2;
        m_Colliders[0].size = new Vector3(1, _Y, _Z);

        m_Colliders[1].center = Vector3.left * _X / 2;
        m_Colliders[1].size = new Vector3(1, _Y, _Z);

        m_Colliders[2].center = Vector3.forward * _Z / 2;
        m_Colliders[2].size = new Vector3(_X, _Y, 1);

        m_Colliders[3].center = Vector3.back * _Z / 2;
        m_Colliders[3].size = new Vector3(_X, _Y, 1);

        // Collider 4 is the ceiling, placed at half the height.
        m_Colliders[4].center = Vector3.up * _Y / 2;
        m_Colliders[4].size = new Vector3(_X, 1, _Z);

        // The floor lies at the centre height, not at -Y/2 as a mirror of the ceiling would.
        m_Colliders[5].center = Vector3.zero;
        m_Colliders[5].size = new Vector3(_X, 1, _Z);
    }

    private void OnDrawGizmos()
    {
        if (!m_DisplayDebug)
            return;

        Gizmos.color = Color.red;
        // m_PitchLimits is filled in Awake, so outside play mode this cube has zero size.
        Gizmos.DrawWireCube(Vector3.zero, m_PitchLimits);
    }

    private void OnTriggerEnter(Collider _Other)
    {
        Player _Player = _Other.gameObject.GetComponent<Player>();
        if (_Player)
        {
            Vector3 _Position = _Player.transform.position;
            // This is the same push as Obstacle's human case, but with bump speed 100 and applied
            // to every player type.
            _Position.x += _Position.x > 0 ? -10 : 10;
            _Player.transform.position = _Position;
            _Player.m_MoveSystem.m_PhysicBody.Speed = 30;
            _Player.m_MoveSystem.m_PhysicBody.BumpDirection = -_Player.m_MoveSystem.m_PhysicBody.Direction;
            _Player.m_MoveSystem.m_PhysicBody.BumpSpeed = 100;
            _Player.State = MoveState.Bumped;
        }
    }
}
