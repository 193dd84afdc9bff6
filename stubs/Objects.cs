// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// ScriptableObject, with Unity's life cycle (Awake, OnEnable, Start, OnDisable, OnDestroy), Instantiate as a
// deep copy of a GameObject tree and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        readonly int m_InstanceId = ++s_NextId;
        internal bool m_Destroyed;
        private string m_Name = string.Empty;

        public virtual string name { get => m_Name; set => m_Name = value; }

        public int GetInstanceID() => m_InstanceId;
        public override int GetHashCode() => m_InstanceId;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, position, rotation);

        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                Engine.s_PendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null)
                gameObject.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)Engine.FindObjects(typeof(T), includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Engine.FindObjects(typeof(T), includeInactive).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsPrefabRoot;
        internal bool m_DontDestroyOnLoad;
        internal Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        /// <summary>Passing typeof(RectTransform) among the types gives a UI object whose transform is a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.s_GameObjects.Add(this);
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            }
        }

        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

        /// <summary>True for a prefab made by Host.NewPrefab and everything parented under it.</summary>
        internal bool IsAsset => m_Transform.root.m_GameObject.m_IsPrefabRoot;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the components named by [RequireComponent] first; adding a RectTransform replaces the Transform.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                return m_Transform.ReplaceWithRectTransform();
            // Asking for a Transform hands back the existing one here, whereas Unity refuses to
            // add a second Transform, logs an error and returns null.
            if (typeof(Transform).IsAssignableFrom(componentType))
                return m_Transform;
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.m_Type0) == null)
                    AddComponent(require.m_Type0);
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Engine.Attach(this, component);
            if (!Engine.s_Loading && activeInHierarchy && !IsAsset)
                Engine.Sync(new List<Component> { component });
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                    return component;
            }
            return null;
        }

        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(m_Components.Where(type.IsInstanceOfType));
            foreach (Transform child in m_Transform.m_Children)
                child.m_GameObject.CollectInChildren(type, includeInactive, found);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_EnableCalled;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        /// <summary>Active and (for a Behaviour) enabled, in the scene: the state that gets OnEnable and Update.</summary>
        internal virtual bool IsLive => !m_Destroyed && !m_GameObject.m_Destroyed && m_GameObject.activeInHierarchy && !m_GameObject.IsAsset;
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (!Engine.s_Loading && m_Awoken)
                    Engine.Sync(new List<Component> { this });
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;

        internal override bool IsLive => m_Enabled && base.IsLive;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        internal Action m_UpdateCall;
        internal Action m_FixedUpdateCall;
        internal Action m_LateUpdateCall;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
                routine.Stop();
        }

        /// <summary>Stops the coroutines that StartCoroutine started with this routine.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Engine.s_Coroutines.Where(c => c.m_Owner == this && c.m_Routine == routine).ToList())
                coroutine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.s_Coroutines.Where(c => c.m_Owner == this).ToList())
                coroutine.Stop();
        }

        /// <summary>Calls the named method (any visibility, no parameters) after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError($"Trying to Invoke method: {GetType().Name}.{methodName} couldn't be called.");
                return;
            }
            Engine.AddTimer(time, this, () => method.Invoke(this, null));
        }

        public void CancelInvoke() => Engine.s_Timers.RemoveAll(t => t.m_Owner == this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            // The new instance gets no Awake or OnEnable here, whereas Unity sends both to a
            // ScriptableObject when CreateInstance makes it.
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = string.Empty;
            return instance;
        }
    }

    /// <summary>The stand-in engine's state: every object, the life cycle, timers, coroutines and the deep copy.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_Rigidbodies = new List<Rigidbody>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Timer> s_Timers = new List<Timer>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static bool s_Loading;

        internal sealed class Timer
        {
            internal float m_Due;
            internal MonoBehaviour m_Owner;
            internal Action m_Action;
        }

        internal sealed class Messages
        {
            internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy;
            internal MethodInfo OnTriggerEnter, OnTriggerStay, OnTriggerExit;
            internal int Order;
        }

        static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();

        internal static Messages MessagesOf(Type type)
        {
            if (!s_Messages.TryGetValue(type, out Messages messages))
            {
                messages = new Messages
                {
                    Awake = FindMethod(type, "Awake"),
                    OnEnable = FindMethod(type, "OnEnable"),
                    Start = FindMethod(type, "Start"),
                    Update = FindMethod(type, "Update"),
                    FixedUpdate = FindMethod(type, "FixedUpdate"),
                    LateUpdate = FindMethod(type, "LateUpdate"),
                    OnDisable = FindMethod(type, "OnDisable"),
                    OnDestroy = FindMethod(type, "OnDestroy"),
                    OnTriggerEnter = FindMethod(type, "OnTriggerEnter", typeof(Collider)),
                    OnTriggerStay = FindMethod(type, "OnTriggerStay", typeof(Collider)),
                    OnTriggerExit = FindMethod(type, "OnTriggerExit", typeof(Collider)),
                    Order = type.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0,
                };
                s_Messages[type] = messages;
            }
            return messages;
        }

        /// <summary>A method of that name and parameters, any visibility, in the class or its bases (script classes only).</summary>
        internal static MethodInfo FindMethod(Type type, string name, params Type[] parameters)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                if (method != null)
                    return method;
            }
            return null;
        }

        static Action MakeCall(MonoBehaviour target, MethodInfo method)
        {
            if (method == null)
                return null;
            if (method.ReturnType == typeof(void))
                return (Action)Delegate.CreateDelegate(typeof(Action), target, method);
            return () => method.Invoke(target, null);
        }

        /// <summary>Runs a script call; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Call(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static void Send(Component component, MethodInfo method, params object[] args)
        {
            if (method == null)
                return;
            Call(() =>
            {
                object result = method.Invoke(component, args.Length == 0 ? null : args);
                if (result is IEnumerator routine && component is MonoBehaviour behaviour)
                    behaviour.StartCoroutine(routine);
            });
        }

        internal static void Attach(GameObject gameObject, Component component)
        {
            component.m_GameObject = gameObject;
            gameObject.m_Components.Add(component);
            if (component is Collider collider)
                s_Colliders.Add(collider);
            if (component is Rigidbody body)
                s_Rigidbodies.Add(body);
            if (component is MonoBehaviour behaviour)
            {
                Messages messages = MessagesOf(behaviour.GetType());
                behaviour.m_UpdateCall = MakeCall(behaviour, messages.Update);
                behaviour.m_FixedUpdateCall = MakeCall(behaviour, messages.FixedUpdate);
                behaviour.m_LateUpdateCall = MakeCall(behaviour, messages.LateUpdate);
                int index = s_Behaviours.Count;
                while (index > 0 && MessagesOf(s_Behaviours[index - 1].GetType()).Order > messages.Order)
                    index--;
                s_Behaviours.Insert(index, behaviour);
            }
        }

        internal static IEnumerable<GameObject> SceneGameObjects() => s_GameObjects.Where(g => !g.m_Destroyed && !g.IsAsset);

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject gameObject in SceneGameObjects().ToList())
            {
                if (!includeInactive && !gameObject.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(gameObject))
                    yield return gameObject;
                foreach (Component component in gameObject.m_Components)
                {
                    if (type.IsInstanceOfType(component))
                        yield return component;
                }
            }
        }

        static void CollectComponents(GameObject gameObject, List<Component> components)
        {
            components.AddRange(gameObject.m_Components);
            foreach (Transform child in gameObject.m_Transform.m_Children)
                CollectComponents(child.m_GameObject, components);
        }

        /// <summary>Brings the components of a subtree up to date after a change of activity.</summary>
        internal static void Sync(GameObject root)
        {
            if (s_Loading || root.IsAsset)
                return;
            var components = new List<Component>();
            CollectComponents(root, components);
            Sync(components);
        }

        /// <summary>Awake for each newly active component (by execution order), then OnEnable/OnDisable where the live state changed.</summary>
        internal static void Sync(List<Component> components)
        {
            List<Component> sorted = components.OrderBy(c => MessagesOf(c.GetType()).Order).ThenBy(c => c.GetInstanceID()).ToList();
            foreach (Component component in sorted)
            {
                if (!component.m_Awoken && !component.m_Destroyed && component.m_GameObject.activeInHierarchy && !component.m_GameObject.IsAsset)
                {
                    component.m_Awoken = true;
                    Send(component, MessagesOf(component.GetType()).Awake);
                }
            }
            // OnEnable runs only after every component in the batch has had Awake, whereas Unity
            // calls each script's OnEnable right after that script's own Awake. A component may
            // therefore see others already awake but not yet enabled here.
            foreach (Component component in sorted)
            {
                if (!component.m_Awoken)
                    continue;
                bool live = component.IsLive;
                if (live && !component.m_EnableCalled)
                {
                    component.m_EnableCalled = true;
                    Send(component, MessagesOf(component.GetType()).OnEnable);
                }
                else if (!live && component.m_EnableCalled)
                {
                    component.m_EnableCalled = false;
                    Send(component, MessagesOf(component.GetType()).OnDisable);
                }
                if (!component.m_GameObject.activeInHierarchy && component is MonoBehaviour behaviour)
                    behaviour.StopAllCoroutines();
            }
        }

        internal static void AddTimer(float delay, MonoBehaviour owner, Action action)
        {
            s_Timers.Add(new Timer { m_Due = Time.time + delay, m_Owner = owner, m_Action = action });
        }

        /// <summary>Runs the timers due by now that existed when the pass began, earliest first.</summary>
        internal static void RunTimers()
        {
            List<Timer> due = s_Timers.Where(t => t.m_Due <= Time.time).OrderBy(t => t.m_Due).ToList();
            foreach (Timer timer in due)
            {
                if (!s_Timers.Remove(timer))
                    continue;
                if (!timer.m_Owner.m_Destroyed)
                    Call(timer.m_Action);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
                return;
            if (obj is GameObject gameObject)
            {
                var components = new List<Component>();
                CollectComponents(gameObject, components);
                DestroyComponents(components);
                gameObject.m_Transform.SetParentRaw(null);
                foreach (Transform t in components.OfType<Transform>())
                    t.m_GameObject.m_Destroyed = true;
            }
            else if (obj is Component component)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // to destroy a Transform component and logs an error telling the caller to destroy
                // the GameObject instead.
                if (component is Transform)
                {
                    DestroyNow(component.m_GameObject);
                    return;
                }
                DestroyComponents(new List<Component> { component });
                component.m_GameObject.m_Components.Remove(component);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyComponents(List<Component> components)
        {
            foreach (Component component in components)
            {
                if (component.m_EnableCalled)
                {
                    component.m_EnableCalled = false;
                    Send(component, MessagesOf(component.GetType()).OnDisable);
                }
            }
            foreach (Component component in components)
            {
                if (component.m_Awoken)
                    Send(component, MessagesOf(component.GetType()).OnDestroy);
                component.m_Destroyed = true;
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.StopAllCoroutines();
                    s_Timers.RemoveAll(t => t.m_Owner == behaviour);
                }
            }
        }

        /// <summary>End of frame: the Destroy calls of this frame, then the lists are cleared of destroyed objects.</summary>
        internal static void FlushDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                List<Object> pending = s_PendingDestroy.ToList();
                s_PendingDestroy.Clear();
                foreach (Object obj in pending)
                    DestroyNow(obj);
            }
            Prune();
        }

        internal static void Prune()
        {
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            s_Rigidbodies.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // A null routine gives null here, whereas Unity's StartCoroutine throws a
            // NullReferenceException for it.
            if (routine == null)
                return null;
            if (!owner.m_GameObject.activeInHierarchy || owner.m_Destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // ---- Instantiate: a deep copy of the tree, references inside it pointing at the copies ----

        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            if (original is ScriptableObject asset)
            {
                var copy = ScriptableObject.CreateInstance(asset.GetType());
                CopyFields(asset, copy, map);
                copy.name = asset.name + "(Clone)";
                return (T)(Object)copy;
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).m_GameObject;
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            root.name = source.name + "(Clone)";
            if (parent != null)
                root.m_Transform.SetParent(parent, worldPositionStays, false);
            if (position.HasValue)
                root.m_Transform.SetPositionAndRotation(position.Value, rotation.Value);
            if (!s_Loading && !root.IsAsset)
            {
                var components = new List<Component>();
                CollectComponents(root, components);
                Sync(components);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.m_Transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.m_Transform] = copy.m_Transform;
            foreach (Component component in source.m_Components)
            {
                if (component is Transform)
                    continue;
                var componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                Attach(copy, componentCopy);
                map[component] = componentCopy;
            }
            foreach (Transform child in source.m_Transform.m_Children)
                CloneTree(child.m_GameObject, map).m_Transform.SetParentRaw(copy.m_Transform);
            return copy;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_SerializedFields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Unity's serialized fields: public or [SerializeField], not static, readonly, [NonSerialized] or of a type Unity does not serialize.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (!s_SerializedFields.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializableType(field.FieldType))
                            list.Add(field);
                    }
                }
                fields = list.ToArray();
                s_SerializedFields[type] = fields;
            }
            return fields;
        }

        internal static bool IsSerializableType(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                return true;
            // Arrays of arrays, and lists of arrays or lists, pass the check through the recursive
            // element test and so are copied, whereas Unity does not serialize jagged arrays or
            // nested containers, so its copies would leave them out.
            if (type.IsArray)
                return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(type.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract || type.IsGenericType)
                return false;
            return type.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>Copies the serialized fields; plain [Serializable] data is copied 10 levels deep at most, as Unity does.</summary>
        internal static void CopyFields(object source, object destination, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo field in SerializedFields(source.GetType()))
                field.SetValue(destination, CopyValue(field.GetValue(source), map, depth));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null field stays null in the copy here, whereas in Unity a null field holding
                // a plain [Serializable] class, array or List comes out of Instantiate as a new
                // default instance or an empty collection.
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out Object copy) ? copy : obj;
                case string _:
                    return value;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        listCopy.Add(CopyValue(item, map, depth));
                    return listCopy;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
                return value;
            if (depth >= 10)
                return null;
            object result = type.IsValueType ? value : NewPlain(type);
            CopyFields(value, result, map, depth + 1);
            return result;
        }

        /// <summary>A new instance of a plain [Serializable] class, its field initialisers run when it has a parameterless constructor.</summary>
        internal static object NewPlain(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
