/*
 * Holds debug-menu options as one shared instance reached through Current. Most setters push the
 * new value straight into game singletons (MainCamera, GameManager, PlayerManager). The
 * parameterless methods trigger actions or force a player cohort through DalmevanSauce. The nested
 * attribute classes only carry range, step, sort and display-name data, and OnPropertyChanged
 * notifies listeners by property name.
 */
using System;
using System.ComponentModel;
using UnityEngine.SceneManagement;

public delegate void SROptionsPropertyChanged(SROptions sender, string propertyName);

public class SROptions
{
    /// <summary>
    /// Created once when the type initializes; Current returns this same object.
    /// </summary>
    private static readonly SROptions _current = new SROptions();
    int m_CameraIndex = 0;

    /// <summary>
    /// Pitch's setter only stores this index, and nothing else in this class reads it.
    /// </summary>
    int m_PitchIndex = 1;

    int m_NbPlayerA = 6;
    int m_NbPlayerB = 6;
    bool m_GoldenGoalActive = true;
    float m_CharacterSize = 1;


    [Category("Move Options")]
    public bool AutoRun { get; set; }

    [Category("Collision Options")]
    public bool AllyPass { get; set; }

    [Category("Display Options")] 
    [NumberRange(0, 1)]
    public int Pitch 
    {
        get
        {
            return m_PitchIndex;
        }
        
        set
        {
            m_PitchIndex = value;
        }
    }

    [Category("Display Options")]
    [NumberRange(0, 3)]
    public int Camera    
    {
        get { return m_CameraIndex; }
        set 
        { 
            m_CameraIndex = value;
            // Forwards to MainCamera.CameraIndex, which re-reads the camera settings. The
            // NumberRange attribute does not bound the value here, so the index must fit that
            // camera's settings array.
            SingletonMB<MainCamera>.Instance.CameraIndex = value;
        }
    }

    [Category("Game Options")]
    public bool GoaldenGoal
    {
        get
        {
            return m_GoldenGoalActive;
        }
        set
        {
            // Pushed to GameManager before the local copy is stored, so the getter reflects the
            // last value sent.
            SingletonMB<Managers.GameManager>.Instance.OverTimeActive = value;
            m_GoldenGoalActive = value;
        }
    }

    public bool ShockWave { get; set; }

    [Category("Game Options")]
    public void ResetXp()
    {
        SingletonMB<RankingManager>.Instance.ResetXP();
    }

    [Category("Game Options")]
    public void BecomeChampion()
    {
        SingletonMB<RankingManager>.Instance.BecomeChampion();
    }

    [Category("Game Options")]
    public void Restart()
    {
        // Reloads the scene at build index 1.
        SceneManager.LoadScene(1);
    }

    [Category("Game Options"), NumberRange(1, 6)]
    public float CharacterSize
    {
        get
        {
            return m_CharacterSize ;
        }
        set
        {
            m_CharacterSize = value;
            // The scale is 1 + value/10, so the range 1 to 6 maps to 1.1 to 1.6.
            SingletonMB<PlayerManager>.Instance.ScaleCharacters(1+(value/10));
        }
    }

    [Category("Control Mode")]
    public void SetControl()
    {
        // Each of these methods overwrites the player's cohort with a fixed string.
        // PlayerFxController compares the cohort string when deciding on boost effects.
        DalmevanSauce.SetPlayerCohort("Control_0");
    }

    [Category("BestOf3")]
    public void SetBestOfThree()
    {
        DalmevanSauce.SetPlayerCohort("With_AB12_BestOfThree60s");
    }

    [Category("WinStreak")]
    public void SetWinStreak()
    {
        DalmevanSauce.SetPlayerCohort("With_AB13_WinStreak5");
    }

    [Category("TwoHalves")]
    public void SetTwoHalves()
    {
        DalmevanSauce.SetPlayerCohort("With_AB10_TwoQuarters60s");
    }

    [Category("FourQuarters")]
    public void SetFourQuarters()
    {
        DalmevanSauce.SetPlayerCohort("With_AB11_FourQuarters40s");
    }


    public static SROptions Current
    {
        get { return _current; }
    }

    /// <summary>
    /// Declares a range for a numeric property; Min and Max are stored as given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : System.Attribute
    {
        #region Constructor

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }

        #endregion

        #region Properties

        public readonly double Max;
        public readonly double Min;

        #endregion
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : System.Attribute
    {
        #region Constructor

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }

        #endregion

        #region Properties

        public readonly double Increment;

        #endregion
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class SortAttribute : System.Attribute
    {
        #region Constructor

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }

        #endregion

        #region Properties

        public readonly int SortPriority;

        #endregion
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DisplayNameAttribute : System.Attribute
    {
        #region Constructor

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }

        #endregion

        #region Properties

        public readonly string Name;

        #endregion
    }


    public SROptions() { }

    public event SROptionsPropertyChanged PropertyChanged;
    public void OnPropertyChanged(string propertyName)
    {
        // Raises PropertyChanged only when at least one handler is attached.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, propertyName);
        }
    }
}
