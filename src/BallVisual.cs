/*
 * Chooses which ball skin to show: for one player cohort a random skin at start and again at every
 * kickoff, otherwise the equipped ball and later inventory skin changes. Each selection
 * instantiates that skin's prefab as a child once per ID, then raises OnBallChanged with the skin
 * data.
 */
using UnityEngine.Events;
using UnityEngine;
using System.Collections.Generic;

public class BallVisual : MonoBehaviour
{
    /// <summary>
    /// Raised on every selection, including reselecting a skin whose prefab already exists.
    /// </summary>
    public UnityAction<BallSkinData> OnBallChanged;


    // Private
    [SerializeField]
    private ESelectionType m_SelectionType;

    private FSMManager m_FsmManager;
    private InventoryManager m_InventoryManager;
	private int m_CurrentID;
    /// <summary>
    /// Skin IDs whose prefab has already been instantiated under this object.
    /// </summary>
    private List<int> m_SpawnedIDs;

    private void Awake()
    {
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
    }

    private void Start()
    {
        if (DalmevanSauce.GetPlayerCohort() == "With_AB_RandomBallAndPitch")
        {
            // Subscribed only in this branch, so kickoff re-rolls happen only for this cohort.
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
            m_SelectionType = ESelectionType.RANDOM;
            m_CurrentID = m_InventoryManager.GetRandom<BallSkinData>(m_InventoryManager.BallSkins, true).SkinID;
        }
        else
        {
            m_SelectionType = ESelectionType.PLAYER_SELECTED;
            m_InventoryManager.OnBallSkinChanged += OnBallSkinChanged;
			m_CurrentID = m_InventoryManager.GetEquippedID(ShopView.EShopCategory.BALL);
        }
        // Must exist before SetID, which reads and adds to it.
        m_SpawnedIDs = new List<int>();
		SetID(m_CurrentID);
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        if (_Gamephase == GamePhase.KICKOFF)
        {
			m_CurrentID = m_InventoryManager.GetRandom<BallSkinData>(m_InventoryManager.BallSkins, true).SkinID;
            SetID(m_CurrentID);
        }
    }

    private void OnBallSkinChanged(BallSkinData _Data)
    {
        SetID(_Data);
    }

	private void SetID(int _ID)
	{
		m_CurrentID = _ID;
		SetID(m_InventoryManager.GetBallSkin(_ID));
	}

    private void SetID(BallSkinData _Data)
    {
        // Example: selecting IDs 3, 5, then 3 spawns two prefabs but raises OnBallChanged three
        // times.
        if (!m_SpawnedIDs.Contains(_Data.ID))
        {
            BallSkin ball = Instantiate(_Data.m_BallSkinPrefab, transform, false);
            ball.Init(this, _Data.ID);
            m_SpawnedIDs.Add(_Data.ID);
        }
        if (OnBallChanged != null) OnBallChanged(_Data);
    }
}
