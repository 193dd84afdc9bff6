/*
 * Stores test names, an index and a cohort string in a ScriptableObject asset created from the
 * Remote Settings menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace RemoteTool
{
    [CreateAssetMenu(fileName = "RemoteSettings", menuName = "Remote Settings/New Remote Settings", order = 1)]
    [Serializable]
    public class RemoteSettings : ScriptableObject
    {
        public List<string> ABTests;
        [HideInInspector]
        public int index;

        /// <summary>
        /// Values saved under the old field name still load into cohort.
        /// </summary>
        [HideInInspector]
        [FormerlySerializedAs("debugForcedCohort")]
        public string cohort;
    }
}
