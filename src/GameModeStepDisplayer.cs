/*
 * Shows the current game mode's state text in the TextMeshPro label on this object. Active
 * switches the label's object on or off and, when turning on, pulls fresh text through Refresh;
 * Reset blanks it. The GameModeManager is fetched on first use and cached, and the fetch repeats
 * only while the cached field is still null.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class GameModeStepDisplayer : DataDisplayer
{
    private TextMeshProUGUI m_GameModeStep = null;
    private GameModeManager m_GameModeManager = null;

    private void Awake()
    {
        m_GameModeStep = GetComponent<TextMeshProUGUI>();
    }

    protected GameModeManager GameModeManager
    {
        get { return m_GameModeManager == null ? m_GameModeManager = SingletonMB<GameModeManager>.Instance : m_GameModeManager; }
    }
    
    public void DisplayGameModeStep (string _Step = "")
    {
        if( m_GameModeStep )
        {
            m_GameModeStep.text = _Step;
        }
    }

    public override void Active(bool _IsActive)
    {
        base.Active(_IsActive);

        m_GameModeStep.gameObject.SetActive(_IsActive);

        if (_IsActive)
        {
            Refresh();
        }
    }
    
    public override void Reset()
    {
        DisplayGameModeStep("");
    }

    public override void Refresh()
    {
        DisplayGameModeStep(GameModeManager.GameMode.GetCurrentStateText());
    }
}
