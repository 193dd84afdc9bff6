// The host's side of the stand-in engine (what the Unity player does): scene loading through a builder that the
// host supplies, the frame loop, prefab assets, pointer and key input, and a reset to a clean slate for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static List<Action> s_NextFrame = new List<Action>();
        static string s_PlayerPrefsFile;
        internal static int? s_PendingScene;

        /// <summary>Builds scene N in code; components added while it runs wake once the whole scene is built.</summary>
        public static Action<int> SceneBuilder;

        /// <summary>True while Frame runs.</summary>
        public static bool InFrame { get; private set; }

        /// <summary>Folder of the JSON data assets: Resources beside the program.</summary>
        public static string ResourcesRoot => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The PlayerPrefs file; default: GAME_PLAYERPREFS, else game.playerprefs.json in the current folder. Setting it rereads the prefs.</summary>
        public static string PlayerPrefsFile
        {
            get => s_PlayerPrefsFile ?? Environment.GetEnvironmentVariable("GAME_PLAYERPREFS") ?? "game.playerprefs.json";
            set
            {
                s_PlayerPrefsFile = value;
                PlayerPrefs.Reload();
            }
        }

        /// <summary>Every live scene GameObject, active or not (prefab assets excluded).</summary>
        public static IEnumerable<GameObject> SceneObjects => Engine.SceneGameObjects().ToList();

        /// <summary>
        /// Loads scene index now: destroys the scene objects not kept by DontDestroyOnLoad, runs SceneBuilder, then wakes
        /// the new scene: Awake on every active component by [DefaultExecutionOrder] then creation, then OnEnable.
        /// </summary>
        public static void LoadScene(int index)
        {
            s_PendingScene = null;
            foreach (GameObject root in Engine.SceneGameObjects().Where(g => g.m_Transform.m_Parent == null && !g.m_DontDestroyOnLoad).ToList())
                Engine.DestroyNow(root);
            Engine.Prune();
            Engine.s_Loading = true;
            try
            {
                SceneBuilder?.Invoke(index);
            }
            finally
            {
                Engine.s_Loading = false;
            }
            Engine.Sync(Engine.SceneGameObjects().SelectMany(g => g.m_Components).ToList());
        }

        /// <summary>
        /// One frame of 1/60 s: input, clocks, Start, fixed steps (FixedUpdate then physics), Update, coroutines, Invoke
        /// timers, tweens, LateUpdate, destroys, a requested scene load, SDK callbacks.
        /// </summary>
        public static void Frame()
        {
            if (InFrame)
                throw new InvalidOperationException("Host.Frame called from inside a frame.");
            InFrame = true;
            try
            {
                List<Action> due = s_NextFrame;
                s_NextFrame = new List<Action>();
                Input.BeginFrame();
                if (s_PendingScene.HasValue)
                    LoadScene(s_PendingScene.Value);
                Time.BeginFrame();
                RunStarts();
                Time.RunFixedSteps(() =>
                {
                    RunPass(b => b.m_FixedUpdateCall);
                    Physics.Simulate(Time.fixedDeltaTime);
                });
                RunPass(b => b.m_UpdateCall);
                RunCoroutines();
                Engine.RunTimers();
                DG.Tweening.DOTween.Update();
                RunPass(b => b.m_LateUpdateCall);
                Engine.FlushDestroys();
                if (s_PendingScene.HasValue)
                    LoadScene(s_PendingScene.Value);
                foreach (Action action in due)
                    Engine.Call(action);
            }
            finally
            {
                InFrame = false;
            }
        }

        /// <summary>Frames for that many seconds of real time (60 a second).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>A new prefab asset, registered under its name: it and everything parented under it never wake or update.</summary>
        public static GameObject NewPrefab(string name)
        {
            var prefab = new GameObject(name) { m_IsPrefabRoot = true };
            s_Prefabs[name] = prefab;
            return prefab;
        }

        public static GameObject GetPrefab(string name) => s_Prefabs.TryGetValue(name, out GameObject prefab) && prefab != null ? prefab : null;

        /// <summary>Pointer (mouse button 0, or a touch) down at screen point x, y (pixels, origin bottom left); held until PointerUp.</summary>
        public static void PointerDown(float x, float y)
        {
            Input.s_MousePosition = new Vector3(x, y, 0f);
            Input.s_PendingDown = true;
            Input.s_Held = true;
        }

        public static void PointerMove(float x, float y) => Input.s_MousePosition = new Vector3(x, y, 0f);

        public static void PointerUp()
        {
            Input.s_PendingUp = true;
            Input.s_Held = false;
        }

        /// <summary>A key pressed for the next frame.</summary>
        public static void KeyPress(KeyCode key) => Input.s_PendingKeys.Add(key);

        /// <summary>
        /// A clean slate: destroys every object (DontDestroyOnLoad ones and prefabs too), forgets prefabs, loaded assets,
        /// pending loads, coroutines, timers, tweens and input, resets the clocks and the SDK stand-in, rereads PlayerPrefs.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in Engine.s_GameObjects.Where(g => g.m_Transform.m_Parent == null).ToList())
                Engine.DestroyNow(root);
            Engine.s_GameObjects.Clear();
            Engine.s_Behaviours.Clear();
            Engine.s_Colliders.Clear();
            Engine.s_Rigidbodies.Clear();
            Engine.s_Coroutines.Clear();
            Engine.s_Timers.Clear();
            Engine.s_PendingDestroy.Clear();
            Engine.s_Loading = false;
            s_Prefabs.Clear();
            s_NextFrame.Clear();
            s_PendingScene = null;
            Resources.Reset();
            DG.Tweening.DOTween.Reset();
            Physics.Reset();
            Input.Reset();
            Time.Reset();
            PlayerPrefs.Reload();
            DalmevanSauce.Reset();
        }

        /// <summary>Runs a script call from outside the frame loop (a pressed button, the debug panel): an exception is logged and the game goes on, as in Unity.</summary>
        public static void Call(Action call) => Engine.Call(call);

        /// <summary>Runs an action at the end of the next frame (the SDK stand-in's asynchronous answers).</summary>
        internal static void NextFrame(Action action) => s_NextFrame.Add(action);

        static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour behaviour in Engine.s_Behaviours.ToArray())
                {
                    if (behaviour.m_Started || !behaviour.m_EnableCalled || behaviour.m_Destroyed)
                        continue;
                    behaviour.m_Started = true;
                    again = true;
                    Engine.Send(behaviour, Engine.MessagesOf(behaviour.GetType()).Start);
                }
            }
        }

        static void RunPass(Func<MonoBehaviour, Action> call)
        {
            foreach (MonoBehaviour behaviour in Engine.s_Behaviours.ToArray())
            {
                Action action = call(behaviour);
                if (action != null && behaviour.m_Started && behaviour.m_EnableCalled && !behaviour.m_Destroyed)
                    Engine.Call(action);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine coroutine in Engine.s_Coroutines.ToArray())
            {
                if (coroutine.IsReady())
                    coroutine.Step();
            }
        }
    }
}
