/*
 * Chooses on Start which play button to show from the player's cohort string. The control cohort
 * gets only the standard button with the standard state. Every other cohort gets the diamond rush
 * button, and one child CupProgression is filled with the manager's step count and progress: the
 * first by default, or the second for the reskin cohort. The Animator state and both labels switch
 * to diamond rush only when the manager reports it ready. Start depends on Awake having collected
 * the children and the Animator.
 */
using TMPro;
using UnityEngine;

public class PlayButtonSpecial : MonoBehaviour
{
    private CupProgression[] m_CupProgressions;
    private Animator m_ButtonVisualState;

    [SerializeField] private TextMeshProUGUI m_DiamondRushBtnText = default;
    [SerializeField] private TextMeshProUGUI m_StandardBtnText = default;
    [SerializeField] private GameObject m_DiamondRushBtn = default;
    [SerializeField] private GameObject m_StandardBtn = default;

    private void Awake()
    {
        // Inactive children are included. Start reads index 0, and index 1 for the reskin cohort,
        // so the second one must exist for that cohort.
        m_CupProgressions = GetComponentsInChildren<CupProgression>(true);
        m_ButtonVisualState = GetComponent<Animator>();
    }

    private void Start()
    {
        if (DalmevanSauce.GetPlayerCohort() == "With_Control_V8")
        {
            m_DiamondRushBtn.SetActive(false);
            m_StandardBtn.SetActive(true);
            SetButtonTo(StartBtnType.Standard);
            return;
        }

        m_DiamondRushBtn.SetActive(true);
        m_StandardBtn.SetActive(false);

        DiamondRushManager diamondMngr = SingletonMB<DiamondRushManager>.Instance;

        CupProgression cupProg = m_CupProgressions[0];

        if ("With_AB_DiamondRushBtnReskin" == DalmevanSauce.GetPlayerCohort())
        {
            cupProg = m_CupProgressions[1];
        }
        cupProg.Initialize(diamondMngr.NbStepProgression, diamondMngr.DiamondRushProgression);

        if (diamondMngr.IsDiamondRushReady)
        {
            SetButtonTo(StartBtnType.DiamondRush);
            return;
        }
        SetButtonTo(StartBtnType.Standard);
    }

    private void SetButtonTo(StartBtnType _BtnType)
    {
        SetButtonText(_BtnType);

        if (_BtnType == StartBtnType.DiamondRush)
        {
            // The Animator controller must have states named "DiamondRush" and "Standard" for
            // these Play calls to switch anything.
            m_ButtonVisualState.Play("DiamondRush");
            return;
        }
        m_ButtonVisualState.Play("Standard");
    }

    private void SetButtonText(StartBtnType _BtnType)
    {
        // Both labels get the same text, so whichever button object is active shows it. The
        // diamond rush text is fixed, while the standard text is localized.
        if (_BtnType == StartBtnType.DiamondRush)
        {
            m_DiamondRushBtnText.text = "DIAMOND\nRUSH";
            m_StandardBtnText.text = "DIAMOND\nRUSH";
            return;
        }

        var translation = RunTimeLocalization.GetTranslation("WelcomeScreen_Button_1");
        m_DiamondRushBtnText.text = translation;
        m_StandardBtnText.text = translation;
    }
}
