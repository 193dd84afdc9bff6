// Stand-in for the Unity engine's physics: sphere and box colliders whose overlaps raise OnTriggerEnter/Stay/Exit
// after each fixed step, and simple rigidbodies that integrate gravity and velocity.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse,
    }

    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody body = t.m_GameObject.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        internal bool InSimulation => m_Enabled && IsLive;
    }

    public sealed class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private float m_Radius = 0.5f;

        public float radius { get => m_Radius; set => m_Radius = value; }

        internal Vector3 WorldCenter => transform.TransformPoint(m_Center);

        internal float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return m_Radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            }
        }
    }

    /// <summary>A box seen as axis-aligned in the world: position plus scaled center and size, rotation ignored.</summary>
    public sealed class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 middle = transform.position + Vector3.Scale(scale, m_Center);
            Vector3 half = Vector3.Scale(scale, m_Size) * 0.5f;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            min = middle - half;
            max = middle + half;
        }
    }

    public sealed class Rigidbody : Component
    {
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private bool m_UseGravity = true;
        [SerializeField] private float m_Mass = 1f;

        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>An impulse (the only ForceMode here): the velocity changes by force / mass.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!m_IsKinematic)
                velocity += force / m_Mass;
        }

        /// <summary>
        /// Sets the transform at once in this stub, while Unity's MovePosition moves the body
        /// during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;

        internal void Integrate(float dt)
        {
            if (m_IsKinematic)
                return;
            if (m_UseGravity)
                velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
            float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f)
                transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        /// <summary>One physics step by step seconds: rigidbodies move, then the trigger pairs are updated.</summary>
        public static void Simulate(float step)
        {
            // Unlike Unity, the step has no collision response: bodies are only moved and trigger
            // pairs updated, so solid colliders pass through each other and no OnCollision
            // messages are raised.
            foreach (Rigidbody body in Engine.s_Rigidbodies.ToArray())
            {
                if (body.IsLive)
                    body.Integrate(step);
            }
            UpdateTriggers();
        }

        internal static void Reset() => s_Touching.Clear();

        /// <summary>A collider's world shape for one step: a sphere (center, radius) or an axis-aligned box (min, max).</summary>
        struct Shape
        {
            internal Collider m_Collider;
            internal bool m_IsSphere;
            internal Vector3 m_Center;
            internal float m_Radius;
            internal Vector3 m_Min;
            internal Vector3 m_Max;
            internal float MinX => m_IsSphere ? m_Center.x - m_Radius : m_Min.x;
            internal float MaxX => m_IsSphere ? m_Center.x + m_Radius : m_Max.x;
        }

        static void UpdateTriggers()
        {
            var shapes = new List<Shape>();
            foreach (Collider collider in Engine.s_Colliders)
            {
                if (!collider.InSimulation)
                    continue;
                var shape = new Shape { m_Collider = collider };
                if (collider is SphereCollider sphere)
                {
                    shape.m_IsSphere = true;
                    shape.m_Center = sphere.WorldCenter;
                    shape.m_Radius = sphere.WorldRadius;
                }
                else if (collider is BoxCollider box)
                {
                    box.WorldBox(out shape.m_Min, out shape.m_Max);
                }
                else
                {
                    continue;
                }
                shapes.Add(shape);
            }
            // Sweep along x: only shapes whose x ranges meet are tested. A pair is kept in creation order.
            shapes.Sort((a, b) => a.MinX.CompareTo(b.MinX));
            var touching = new HashSet<(Collider, Collider)>();
            var events = new List<(Collider, Collider, string)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count && shapes[j].MinX < shapes[i].MaxX; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    // A pair counts here when at least one collider is a trigger, even if neither
                    // has a Rigidbody, while Unity sends trigger messages only when at least one
                    // of the two has a Rigidbody.
                    if (!a.m_Collider.isTrigger && !b.m_Collider.isTrigger || !Overlap(a, b))
                        continue;
                    var pair = a.m_Collider.GetInstanceID() < b.m_Collider.GetInstanceID() ? (a.m_Collider, b.m_Collider) : (b.m_Collider, a.m_Collider);
                    touching.Add(pair);
                    events.Add((pair.Item1, pair.Item2, s_Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter"));
                }
            }
            foreach ((Collider a, Collider b) in s_Touching)
            {
                if (!touching.Contains((a, b)) && a.InSimulation && b.InSimulation)
                    events.Add((a, b, "OnTriggerExit"));
            }
            s_Touching.Clear();
            s_Touching.UnionWith(touching);
            foreach ((Collider a, Collider b, string message) in events)
            {
                Send(a, b, message);
                Send(b, a, message);
            }
        }

        /// <summary>Sends the message to the scripts of the collider's object and of its rigidbody's object, with the other collider.</summary>
        static void Send(Collider collider, Collider other, string message)
        {
            if (collider.m_Destroyed || other.m_Destroyed)
                return;
            Send(collider.gameObject, other, message);
            Rigidbody body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject)
                Send(body.gameObject, other, message);
        }

        static void Send(GameObject receiver, Collider other, string message)
        {
            foreach (Component component in receiver.m_Components.ToArray())
            {
                if (!(component is MonoBehaviour script))
                    continue;
                Engine.Messages messages = Engine.MessagesOf(script.GetType());
                Engine.Send(script, message == "OnTriggerEnter" ? messages.OnTriggerEnter : message == "OnTriggerStay" ? messages.OnTriggerStay : messages.OnTriggerExit, other);
            }
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.m_IsSphere && b.m_IsSphere)
            {
                float r = a.m_Radius + b.m_Radius;
                return (a.m_Center - b.m_Center).sqrMagnitude < r * r;
            }
            if (!a.m_IsSphere && !b.m_IsSphere)
            {
                return a.m_Min.x < b.m_Max.x && b.m_Min.x < a.m_Max.x && a.m_Min.y < b.m_Max.y && b.m_Min.y < a.m_Max.y && a.m_Min.z < b.m_Max.z && b.m_Min.z < a.m_Max.z;
            }
            Shape sphere = a.m_IsSphere ? a : b;
            Shape box = a.m_IsSphere ? b : a;
            Vector3 c = sphere.m_Center;
            Vector3 closest = new Vector3(Mathf.Clamp(c.x, box.m_Min.x, box.m_Max.x), Mathf.Clamp(c.y, box.m_Min.y, box.m_Max.y), Mathf.Clamp(c.z, box.m_Min.z, box.m_Max.z));
            return (closest - c).sqrMagnitude < sphere.m_Radius * sphere.m_Radius;
        }
    }
}
