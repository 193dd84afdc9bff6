/*
 * Maps each UserPlayerData mode to a PlayerData asset from the serialized array. Lookups for a
 * mode with no entry fall back to the Standard entry instead of failing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCaracManager : SingletonMB<PlayerCaracManager> {

    private Dictionary<UserPlayerData, PlayerData> m_UserPlayerDatas;

    [SerializeField]
    private PlayerData[] m_UserCaracs;

    private void Awake () {
        // Element 0 becomes Standard and element 1 becomes NoBallHolderSlowDown. The array needs
        // at least two entries, or Awake throws.
        m_UserPlayerDatas = new Dictionary<UserPlayerData, PlayerData> {
            { UserPlayerData.Standard, m_UserCaracs[0] },
            { UserPlayerData.NoBallHolderSlowDown, m_UserCaracs[1] }
        };
    }

    public PlayerData GetUserCarac(UserPlayerData _UserMode) {
        if (m_UserPlayerDatas.ContainsKey(_UserMode)) {
            return m_UserPlayerDatas[_UserMode];
        }

        return m_UserPlayerDatas[UserPlayerData.Standard]; // Prefer returning a known element than a null one
    }
}
