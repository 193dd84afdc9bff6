/*
 * Holds a tutorial's ordered game-mode steps and returns the step that follows a given number of
 * completed steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorielComposition 
{
    public List<GameModeSettings>   m_ModeSteps; //a tutorial is a sequence of gamemodes with objectives

    /// <summary>
    /// With three steps, values 0 to 2 select a step and 3 or more count as completed.
    /// </summary>
    public bool IsTutorielCompleted(int _StepCompleted) { return _StepCompleted > m_ModeSteps.Count - 1; } //Zero-Based index

    public TutorielComposition (List<GameModeSettings>  _ModeSteps)
    {
        m_ModeSteps = _ModeSteps;
    }

    public GameModeSettings GetCurrentTutorielStep(int _StepCompleted)
    {
        if (!IsTutorielCompleted(_StepCompleted)) 
            return m_ModeSteps[_StepCompleted];

        Debug.LogError("Request Tutoriel Step after completion");
        // Past the end it logs an error and returns a new onboarding step instead of throwing.
        return new GameModeSettings(new OnBoarding2Mode(), 5,0,0);
    }

}
