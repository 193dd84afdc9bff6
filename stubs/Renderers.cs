// Stand-in for the Unity engine's graphics: placeholder materials, textures, sprites, renderers, particle systems
// and animators that keep their state but draw nothing, and the Camera's screen/world projection.
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;

        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    /// <summary>Holds its materials; material (like Unity) gives this renderer's own copy of the first one.</summary>
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        private bool m_OwnsFirst;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isVisible => m_Enabled && gameObject.activeInHierarchy;

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0)
                    m_Materials = new Material[1];
                m_Materials[0] = value;
                m_OwnsFirst = false;
            }
        }

        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                    m_Materials = new[] { new Material { name = "Default-Material" } };
                if (!m_OwnsFirst && m_Materials[0] != null)
                {
                    m_Materials[0] = new Material(m_Materials[0]) { name = m_Materials[0].name + " (Instance)" };
                    m_OwnsFirst = true;
                }
                return m_Materials[0];
            }
            set => sharedMaterial = value;
        }

        /// <summary>A copy of the array: changing a slot of it changes nothing until it is assigned back.</summary>
        public Material[] materials
        {
            get => m_Materials.ToArray();
            set
            {
                m_Materials = value.ToArray();
                m_OwnsFirst = false;
            }
        }

        public Material[] sharedMaterials { get => m_Materials.ToArray(); set => m_Materials = value.ToArray(); }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting,
    }

    /// <summary>Keeps whether it plays; Play/Pause/Stop with children (the default) reach the particle systems below too.</summary>
    public sealed class ParticleSystem : Component
    {
        private bool m_IsPlaying;
        private bool m_IsPaused;

        public bool isPlaying => m_IsPlaying;

        public void Play(bool withChildren = true) => ForEach(withChildren, p => { p.m_IsPlaying = true; p.m_IsPaused = false; });
        public void Pause(bool withChildren = true) => ForEach(withChildren, p => { p.m_IsPaused = p.m_IsPlaying || p.m_IsPaused; p.m_IsPlaying = false; });
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) => ForEach(withChildren, p => { p.m_IsPlaying = false; p.m_IsPaused = false; });

        void ForEach(bool withChildren, Action<ParticleSystem> action)
        {
            foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
                action(system);
        }
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        AnimatePhysics,
        UnscaledTime,
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate,
        CullUpdateTransforms,
        CullCompletely,
    }

    /// <summary>Animates nothing; remembers the state last played (CurrentState) and its parameters.</summary>
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        public AnimatorCullingMode cullingMode;

        /// <summary>The name of the state last given to Play (empty until then).</summary>
        public string CurrentState { get; private set; } = string.Empty;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => CurrentState = stateName;
    }

    /// <summary>A perspective camera (vertical fieldOfView) looking along its forward over the 1080x1920 screen.</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera of the active scene objects.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>position.z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            float x = (position.x / Screen.width * 2f - 1f) * halfHeight * aspect;
            float y = (position.y / Screen.height * 2f - 1f) * halfHeight;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }

        /// <summary>The screen point in pixels, z being the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            if (Mathf.Abs(halfHeight) < 1e-6f)
                return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, local.z);
            return new Vector3((local.x / (halfHeight * aspect) + 1f) * 0.5f * Screen.width, (local.y / halfHeight + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
