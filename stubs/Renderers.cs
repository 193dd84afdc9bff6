// Stand-in for the Unity engine's graphics: placeholder materials, sprites, renderers, particle systems and
// animators that draw nothing (renderers and animators keep their state), and the Camera's screen-to-world projection.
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

        /// <summary>The same array copy as materials: the stand-in never copies the materials themselves.</summary>
        public Material[] sharedMaterials
        {
            get => materials;
            set => materials = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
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
    }

    /// <summary>Draws nothing, so Play, Pause and Stop have nothing to do.</summary>
    public sealed class ParticleSystem : Component
    {
        public void Play() { }
        public void Pause() { }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { }
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        UnscaledTime,
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate,
        CullUpdateTransforms,
    }

    /// <summary>Animates nothing; remembers the state last played (CurrentState) and its parameters.</summary>
    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        public AnimatorCullingMode cullingMode;

        /// <summary>The name of the state last given to Play (empty until then).</summary>
        public string CurrentState { get; private set; } = string.Empty;

        public void Play(string stateName) => CurrentState = stateName;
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
    }
}
