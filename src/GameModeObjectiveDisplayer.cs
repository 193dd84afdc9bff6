/*
 * Shows objective-mode progress text on a child TextMeshPro label. Activation shows the label. If
 * the current game mode is a GameObjectiveMode, activation also caches that mode and subscribes to
 * its objective-changed event before refreshing. Each change then re-reads the progress string
 * from the cached mode. Deactivation hides the label and unsubscribes from the cached mode.
 */
using TMPro;
using UnityEngine;


public class GameModeObjectiveDisplayer : DataDisplayer
{

    private TextMeshProUGUI m_GameModeObjective;

    private GameObjectiveMode m_GameMode;


    private GameModeManager m_GameModeManager;

    void Awake()
    {
        // Searched in children as well as this object, so the label may sit on a child object.
        m_GameModeObjective = GetComponentInChildren<TextMeshProUGUI>();
    }

    private GameModeManager GameModeManager 
    {
        get
        {
            if (m_GameModeManager == null)
                return m_GameModeManager = GameModeManager.Instance;
            else
                return m_GameModeManager;
        }
    } 
    
    /// <summary>
    /// Called with no argument, it clears the text.
    /// </summary>
    public void DisplayGameModeObjective(string _Objective = "")
    {
        if (m_GameModeObjective)
            m_GameModeObjective.text = _Objective;
    }

    public override void Active(bool _IsActive)
    {
        if (IsActivationForbidden(_IsActive))
            return;

        base.Active(_IsActive);

        m_GameModeObjective.gameObject.SetActive(_IsActive);

        if (_IsActive)
        {
            if (GameModeManager.GameMode is GameObjectiveMode)
            {
                m_GameMode = GameModeManager.GameMode as GameObjectiveMode;
                // Deactivation unsubscribes, so each activation holds one subscription.
                m_GameMode.OnObjectiveChanged += OnObjectiveChanged;
            }

            Refresh();
        }
        else if (m_GameMode != null)
        {
            m_GameMode.OnObjectiveChanged -= OnObjectiveChanged;
        }
    }

    private void OnObjectiveChanged()
    {
        Refresh();
    }

    public override void Reset()
    {
        DisplayGameModeObjective("");
    }

    public override void Refresh()
    {
        // With no objective mode cached, the label keeps its current text.
        if (m_GameMode == null)
            return;

        DisplayGameModeObjective(m_GameMode.GetGameObjectiveProgress());
    }
}
