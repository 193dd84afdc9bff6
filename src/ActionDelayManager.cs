/*
 * Creates an ActionDelay from the prefab as a child of this manager, starts it with the given
 * delay, callback and skippable flag, and returns it.
 */
using System;
using UnityEngine;

public class ActionDelayManager : SingletonMB<ActionDelayManager> {
    [SerializeField]
    private GameObject m_ActionDelayPrefab;

    public ActionDelay DelayAction (float _Delay, Action _Action, bool _IsSkippable = true) {
        ActionDelay actionDelay = Instantiate (m_ActionDelayPrefab, transform).GetComponent<ActionDelay> ();

        actionDelay.DelayAction (_Delay, _Action, _IsSkippable);

        return actionDelay;
    }
}
