/*
 * Pooled ragdoll that is launched with an impulse, then returned to the pool's "ragdoll" group
 * after 2.5 seconds or when a kickoff starts. Awake records every child rigidbody's local pose and
 * subscribes to game phase changes. SelfDestroy restores that pose before freeing the instance, so
 * a reused ragdoll starts from its original shape. Scoring phases only hide it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RagDoll : MonoBehaviour
{
    private Rigidbody m_Rigidbody;
    private FSMManager m_FsmManager;
    private PoolManager m_PoolManager;
    private CharacterSkinController m_SkinController;
    private List<RagDollPartInfo> m_Parts;
    private Rigidbody[] m_Rigidbodies;

    public CharacterSkinController SkinController
    {
        get => m_SkinController;
        set => m_SkinController = value;
    }

    private void Awake()
    {
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_SkinController = this.GetComponent<CharacterSkinController>();
        m_FsmManager.onGamePhaseChanged += GamePhaseChanged;
        m_PoolManager = SingletonMB<PoolManager>.Instance;

        // Inactive children are included, so parts hidden at Awake are still recorded and reset.
        m_Rigidbodies = GetComponentsInChildren<Rigidbody>(true);
        m_Parts = new List<RagDollPartInfo>(m_Rigidbodies.Length);
        SetRbParts();
    }

    private void SetRbParts()
    {
        for (int i = 0; i < m_Rigidbodies.Length; i++)
        {
            // Records each part's local pose at Awake. Reset moves parts back to this pose, wherever
            // the ragdoll stands.
            m_Parts.Add(new RagDollPartInfo()
            {
                RB = m_Rigidbodies[i],
                Position = m_Rigidbodies[i].transform.localPosition,
                Rotation = m_Rigidbodies[i].transform.localRotation,
            });
        }
    }

    private void OnDestroy()
    {
        m_FsmManager.onGamePhaseChanged -= GamePhaseChanged;
    }

    private void GamePhaseChanged(GamePhase _Gamephase)
    {
        switch (_Gamephase)
        {
            // A kickoff returns the ragdoll to the pool at once, without waiting for the timer.
            case GamePhase.KICKOFF:
                SelfDestroy();
                break;
            case GamePhase.MATCHMODESCORED:
            case GamePhase.MATCHSCORED:
                if (this.gameObject)
                {
                    this.gameObject.SetActive(false);
                }
                break;
        }
    }

    public void Initialize(Vector3 _Direction)
    {
        // Takes the first rigidbody found, which is this object's own if it has one; Reset later
        // zeroes its local position.
        m_Rigidbody = GetComponentInChildren<Rigidbody>();
        m_Rigidbody.MovePosition(transform.position);
        // An impulse of 2000 along up plus the unit direction, so a horizontal direction gives a
        // 45-degree upward launch.
        m_Rigidbody.AddForce((Vector3.up + _Direction.normalized) * 2000, ForceMode.Impulse);

        // Scheduled by name. SelfDestroy cancels it, so if a kickoff frees the ragdoll first, the
        // timer does not fire later.
        Invoke("SelfDestroy", 2.5f);
    }

    public void SelfDestroy()
    {
        // The pose is restored before the object goes back to the pool.
        Reset();

        m_PoolManager.FreeInstance("ragdoll", this.gameObject);
        CancelInvoke();
    }

    public void Reset()
    {
        for (int i = 0; i < m_Parts.Count; i++)
        {
            // Parts destroyed since Awake are skipped.
            if (m_Parts[i].RB == null) continue;

            m_Parts[i].RB.velocity = Vector3.zero;
            m_Parts[i].RB.transform.localPosition = m_Parts[i].Position;
            m_Parts[i].RB.transform.localRotation = m_Parts[i].Rotation;
            m_Parts[i].RB.angularVelocity = Vector3.zero;
        }

        if (m_Rigidbody != null)
        {
            m_Rigidbody.transform.localPosition = Vector3.zero;
        }
    }
}
