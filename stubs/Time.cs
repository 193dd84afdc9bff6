// Stand-in for the Unity engine's Time and coroutines: simulated clocks advanced by the host's frame loop
// (1/60 s a frame), timeScale, fixed steps, and coroutines with null, WaitForSeconds (scaled time) and
// WaitForSecondsRealtime yields.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal const float c_FrameDuration = 1f / 60f;

        static double s_Time;
        static double s_FixedTime;
        static double s_UnscaledTime;
        static float s_DeltaTime;
        internal static bool s_InFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>Scaled seconds since the start; inside FixedUpdate the time of the fixed step.</summary>
        public static float time => (float)(s_InFixedStep ? s_FixedTime : s_Time);

        /// <summary>The last frame's scaled duration; inside FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;

        public static float unscaledTime => (float)s_UnscaledTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)s_UnscaledTime;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            s_Time = s_FixedTime = s_UnscaledTime = 0.0;
            s_DeltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            s_InFixedStep = false;
        }

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = c_FrameDuration;
            s_UnscaledTime += 1.0 / 60.0;
            s_DeltaTime = c_FrameDuration * timeScale;
            s_Time += s_DeltaTime;
        }

        /// <summary>Runs the fixed steps that fit in the scaled time elapsed (at most 10 a frame; time beyond that is dropped).</summary>
        internal static void RunFixedSteps(Action step)
        {
            int steps = 0;
            while (fixedDeltaTime > 0f && s_FixedTime + fixedDeltaTime <= s_Time + 1e-7)
            {
                if (++steps > 10)
                {
                    s_FixedTime = s_Time;
                    break;
                }
                s_FixedTime += fixedDeltaTime;
                s_InFixedStep = true;
                try
                {
                    step();
                }
                finally
                {
                    s_InFixedStep = false;
                }
            }
        }
    }

    /// <summary>Waits for seconds of scaled time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Waits for seconds of real time (timeScale ignored), counted from the first check (a nested IEnumerator).</summary>
    public class WaitForSecondsRealtime : IEnumerator
    {
        readonly float m_Seconds;
        float m_WaitUntil = -1f;

        public WaitForSecondsRealtime(float time) { m_Seconds = time; }

        public object Current => null;
        public void Reset() { }

        public bool MoveNext()
        {
            if (m_WaitUntil < 0f)
                m_WaitUntil = Time.realtimeSinceStartup + m_Seconds;
            bool wait = Time.realtimeSinceStartup < m_WaitUntil - 1e-5f;
            if (!wait)
                m_WaitUntil = -1f;
            return wait;
        }
    }

    /// <summary>A running coroutine: a stack of IEnumerators (nested ones on top) and what the top one waits for.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        object m_Wait;
        float m_WaitUntil;
        int m_YieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal void Stop() => m_Done = true;

        /// <summary>True when what the coroutine waits for is over.</summary>
        internal bool IsReady()
        {
            if (m_Done || Time.frameCount <= m_YieldFrame)
                return false;
            return !(m_Wait is WaitForSeconds) || Time.time >= m_WaitUntil - 1e-5f;
        }

        /// <summary>Runs the coroutine to its next yield.</summary>
        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Owner.m_Destroyed)
                {
                    m_Done = true;
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                        m_Done = true;
                    continue;
                }
                object yielded = top.Current;
                m_Wait = yielded;
                m_YieldFrame = Time.frameCount;
                switch (yielded)
                {
                    case WaitForSeconds wait:
                        m_WaitUntil = Time.time + wait.m_Seconds;
                        return;
                    case IEnumerator nested:
                        m_Stack.Push(nested);
                        continue;
                    default:
                        return;
                }
            }
        }
    }
}
