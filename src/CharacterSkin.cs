/*
 * Drives one pooled character model: it caches the renderer, animator, collider and rigidbody
 * found under it, recolours one material slot, and switches between ragdoll physics and
 * animator-driven poses. Initialize must run before the other methods, since SetSkinTo and the
 * Material setter use the cached components and skin data. OnAnimatorInitialized forwards to
 * OnAnimatorReady for whoever subscribed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CharacterSkin : MonoBehaviour
{
    private PlayerSkinData m_SkinData;

    private Vector3 m_InitialPosition;

    private BoxCollider m_Collider;
    private Rigidbody m_Rigidbody;
    private Animator m_Animator;

    private SkinnedMeshRenderer m_MeshRenderer;
    private Material m_Material;

    /// <summary>
    /// Index of the renderer slot recoloured by the Material setter; it must be within the length
    /// of the sharedMaterials array.
    /// </summary>
    public int m_MaterialIndex = 0;

    public UnityAction OnAnimatorReady = delegate { };

    private Material Material
    {
        set
        {
            if (m_MeshRenderer == null)
                return;

            // Skins whose data locks the material keep their prefab materials and ignore team
            // colours.
            if (m_SkinData.m_IsMaterialLocked)
                return;

            m_Material = value;
            // Renderer.sharedMaterials returns a copy of the array without copying the materials,
            // so the slot is changed on the copy and the whole array is assigned back. Writing
            // into the returned array alone would have no effect.
            Material[] materials = m_MeshRenderer.sharedMaterials;
            materials[m_MaterialIndex] = value;
            m_MeshRenderer.sharedMaterials = materials;
        }
    }

    public void Initialize (Vector3 _InitPos, PlayerSkinData _SkinData)
    {
        m_SkinData = _SkinData;
        m_MeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>(true);
        m_Animator = GetComponentInChildren<Animator>(true);
        m_Collider = GetComponentInChildren<BoxCollider>(true);
        m_Rigidbody = GetComponentInChildren<Rigidbody>(true);
        // Stored as a local position; SetSkinTo moves the model back here for the animated modes.
        m_InitialPosition = _InitPos;
    }
    public void SetMaterial (TeamColorData _ColorData)
    {
        Material = _ColorData.m_TeamMat;
    }

    public void Destroy()
    {
        // This resolves to Object.Destroy on the whole game object, because the argument rules out
        // the parameterless method.
        Destroy(gameObject);
    }

    public void OnAnimatorInitialized()
    {
        OnAnimatorReady();
    }

    public void SetSkinTo (CharacterSkinType _SkinType)
    {
        switch (_SkinType)
        {
            // Every child rigidbody becomes non-kinematic and the animator is switched off, so
            // physics alone moves the bones; the position is left where it is.
            case CharacterSkinType.RagDoll:
                ActiveRagDoll(true);

                m_Collider.enabled = true;
                m_Rigidbody.isKinematic = false;
                m_Animator.enabled = false;
                break;

            case CharacterSkinType.Shop:
            case CharacterSkinType.Celebration:

                ActiveRagDoll(false);
                
                transform.localPosition = m_InitialPosition;

                m_Collider.enabled = false;
                m_Rigidbody.isKinematic = true;

                m_Animator.enabled = true;
                // Unscaled time keeps the animation running even when Time.timeScale is zero.
                m_Animator.updateMode = AnimatorUpdateMode.UnscaledTime;
                m_Animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;

                break;

            case CharacterSkinType.InGame:

                ActiveRagDoll(false);

                transform.localPosition = m_InitialPosition;

                m_Collider.enabled = false;
                m_Rigidbody.isKinematic = true;

                m_Animator.enabled = true;
                // In play the animator follows scaled time and keeps animating while off screen.
                m_Animator.updateMode = AnimatorUpdateMode.Normal;
                m_Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

                break;
        }
    }

    
    public void PlayPlayerCelebration()
    {
        CelebrationData celebration = SingletonMB<InventoryManager>.Instance.GetCelebration();
        PlayAnimation(CelebrationManager.m_Celebrations[celebration.m_CelebrationAnim], 1f);
    }

    public void PlayAnimation (string _Animation, float _AnimationSpeed = 1f)
    {
        // Guards against calls made before Initialize has found an animator.
        if(m_Animator == null)
            return;

        m_Animator.speed = _AnimationSpeed;
        m_Animator.Play(_Animation);
    }

    private void ActiveRagDoll (bool _IsActive)
    {
        // Only active children are returned here, unlike the lookups in Initialize, which include
        // inactive ones.
        Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();

        for (int i = 0; i < rigidbodies.Length; i++)
        {
            rigidbodies[i].isKinematic = !_IsActive;
        }
    }
}
