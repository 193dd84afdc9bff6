using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the program as example/ starts it: a clean engine, a fresh PlayerPrefs file (or the one given, to
/// continue a previous run), the cohort, scene 1 built and loaded, and the typed commands. Everything printed is
/// kept in Output.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly StringWriter Output = new StringWriter();
    public readonly Commands Commands;
    public readonly string PrefsFile;
    private readonly TextWriter m_Console = Console.Out;
    /// <summary>Keeps the PlayerPrefs file for a next run; it is deleted otherwise.</summary>
    public bool KeepPrefs;

    public GameRun(string _Cohort = "", string _PrefsFile = null, int _Seed = 1)
    {
        Console.SetOut(Output);
        Host.Reset();
        PrefsFile = _PrefsFile ?? NewPrefsFile();
        Host.PlayerPrefsFile = PrefsFile;
        // The game keeps some saved values in statics, as they would be fresh at each start of the app.
        foreach (FieldInfo field in typeof(Ball).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(PersistentVariable<>)))
            field.SetValue(null, null);
        DalmevanSauce.SetPlayerCohort(_Cohort);
        UnityEngine.Random.InitState(_Seed);
        Host.SceneBuilder = SceneBuilder.Build;
        Host.LoadScene(1);
        Host.Frame();
        Commands = new Commands(Output);
    }

    /// <summary>A PlayerPrefs file for runs that continue each other, with what it holds at the start.</summary>
    public static string NewPrefsFile(string _Json = null)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".playerprefs.json");
        if (_Json != null)
            File.WriteAllText(file, _Json);
        return file;
    }

    public GamePhase Phase => SingletonMB<FSMManager>.Instance.currentPhase;

    public void Run(params string[] _Lines)
    {
        foreach (string line in _Lines)
            Commands.Execute(line);
    }

    /// <summary>Runs frames until the phase is reached (false after the given seconds).</summary>
    public bool RunUntil(GamePhase _Phase, float _Seconds = 120)
    {
        for (int i = 0; i < _Seconds * 60 && Phase != _Phase; i++)
            Host.Frame();
        return Phase == _Phase;
    }

    /// <summary>From the start to a match kicked off: the subscription popup closed, then Play.</summary>
    public void Kickoff()
    {
        Run("click CloseSubscriptionButton", "click PlayButton");
        Assert.True(RunUntil(GamePhase.KICKOFF, 10));
    }

    /// <summary>The given player takes the ball and carries it over the goal line its team attacks.</summary>
    public void Touchdown(Player _Scorer)
    {
        Ball ball = SingletonMB<Ball>.Instance;
        ball.Holder = _Scorer;
        _Scorer.transform.position = new Vector3(0, 0, _Scorer.Team == Team.A ? ball.m_PitchSizeZ + 1 : -ball.m_PitchSizeZ - 1);
        Host.Frame();
    }

    /// <summary>From kick-off, the user scores the five rounds of a win streak: the match ends in SUCCESS.</summary>
    public void WinStreak()
    {
        for (int round = 0; round < 5; round++)
        {
            Touchdown(SingletonMB<PlayerManager>.Instance.User);
            Assert.True(RunUntil(round < 4 ? GamePhase.GAME_MODE_BREAK : GamePhase.SUCCESS, 10));
            if (round < 4)
                Run("click SkipButton");
        }
    }

    public Player FirstOf(Team _Team) => SingletonMB<PlayerManager>.Instance.GetPlayersFrom(_Team).First(p => p.PlayerType == PlayerType.IA);

    public string Screen() => Commands.Screen();

    public static GameObject Find(string _Name) => Host.SceneObjects.First(g => g.name == _Name);

    public static T Get<T>() where T : MonoBehaviour => SingletonMB<T>.Instance;

    /// <summary>Ends the run; a script error printed during it fails the test.</summary>
    public void Dispose()
    {
        Console.SetOut(m_Console);
        Assert.DoesNotContain("[Exception]", Output.ToString());
        Host.Reset();
        if (!KeepPrefs)
            File.Delete(PrefsFile);
    }
}
