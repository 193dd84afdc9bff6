using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Spawns every pitch once and tells them which one shows: the equipped pitch, or in the random
/// ball and pitch cohort a random possessed pitch at each kick-off.
/// </summary>
public class PitchManager : SingletonMB<PitchManager>
{
    public UnityAction<PitchData> OnPitchModified = (PitchData _Pitch) => { };

    private InventoryManager m_InventoryManager;

    private void Start()
    {
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;

        for (int i = 0; i < m_InventoryManager.Pitches.Length; i++)
        {
            Instantiate(m_InventoryManager.Pitches[i].m_PitchPrefab, transform).Init(m_InventoryManager.Pitches[i].PitchID);
        }

        if (DalmevanSauce.GetPlayerCohort() == Constants.ABTests.Shop.c_RandomBallAndPitch)
        {
            SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
            OnPitchModified(m_InventoryManager.GetRandomPossessedPitch());
        }
        else
        {
            m_InventoryManager.OnPitchChanged += OnPitchChanged;
            OnPitchModified(m_InventoryManager.GetPitch());
        }
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.KICKOFF)
            OnPitchModified(m_InventoryManager.GetRandomPossessedPitch());
    }

    private void OnPitchChanged(PitchData _Pitch)
    {
        OnPitchModified(_Pitch);
    }
}
