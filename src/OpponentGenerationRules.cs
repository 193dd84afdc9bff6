/// <summary>
/// How TeamGenerator.Matchmaking picks the opponent of a game mode.
/// </summary>
public class OpponentGenerationRules
{
    /// <summary>
    /// Round win rate, in percent, that skill matchmaking aims the user at.
    /// </summary>
    private const float c_TargetWinRate = 50f;

    public MatchmakingType MatchmakingType { get; private set; }
    public TeamBatch DifficultyVersion { get; private set; }
    public BonusMode BonusMode { get; private set; }
    /// <summary>
    /// Read for a Selection without bonus mode, which no constructor makes.
    /// </summary>
    public IaDifficulty IaDifficulty { get; private set; }
    public float WinRate { get; private set; }
    /// <summary>
    /// When set, the opponent gets harder or easier with the score.
    /// </summary>
    public bool IsAdaptedIA { get; private set; }

    public OpponentGenerationRules(MatchmakingType _MatchmakingType, TeamBatch _DifficultyVersion, bool _HandicapEnabled)
    {
        MatchmakingType = _MatchmakingType;
        DifficultyVersion = _DifficultyVersion;
        IsAdaptedIA = _HandicapEnabled;
        WinRate = c_TargetWinRate;
    }

    /// <summary>
    /// The opponent is the bonus mode's own team.
    /// </summary>
    public OpponentGenerationRules(BonusMode _BonusMode) : this(MatchmakingType.Selection, TeamBatch.PremadeV1Medium, false)
    {
        BonusMode = _BonusMode;
    }

    /// <summary>
    /// A random team of the batch.
    /// </summary>
    public OpponentGenerationRules(TeamBatch _DifficultyVersion) : this(MatchmakingType.Random, _DifficultyVersion, false)
    {
    }
}
