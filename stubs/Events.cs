// Stand-in for UnityEngine.Events: the UnityAction delegates and UnityEvent. Listeners added in code are not
// serialized, so Instantiate gives the copy's events no listeners (as in Unity for AddListener listeners).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToList())
                call();
        }
    }
}
