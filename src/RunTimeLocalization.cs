/*
 * Turns game values into fixed English text through three private tables: a dictionary keyed by UI
 * text key, an array indexed by rank step, and a dictionary of format strings per unlocking
 * method. Each method is a plain lookup; GetChallenge also fills the goal into the format string
 * and adds a suffix for one-game challenges.
 */
using System.Collections.Generic;

/// <summary>
/// English texts of the keys, match results, rank names and unlock challenges that the game shows.
/// </summary>
public static class RunTimeLocalization
{
    private static readonly Dictionary<string, string> s_Translations = new Dictionary<string, string>
    {
        { "Game_Match", "Match" },
        { "Game_Half", "Half" },
        { "Game_Quarter", "Quarter" },
        { "WelcomeScreen_Button_1", "PLAY" },
        { "UI_Player", "Player" },
    };

    /// <summary>
    /// Indexed by a rank's step, from the first rank to the champion's.
    /// </summary>
    private static readonly string[] s_RankNames = { "Rookie", "Amateur", "Pro", "Star", "Legend", "Champion" };

    /// <summary>
    /// {0} is the goal.
    /// </summary>
    private static readonly Dictionary<EUnlockingMethod, string> s_Challenges = new Dictionary<EUnlockingMethod, string>
    {
        { EUnlockingMethod.NONE, "" },
        { EUnlockingMethod.CURRENCY, "Buy for {0}" },
        { EUnlockingMethod.TACKLE, "Make {0} tackles" },
        { EUnlockingMethod.INTERCEPTION, "Make {0} interceptions" },
        { EUnlockingMethod.SCORE_TOUCHDOWN, "Score {0} touchdowns" },
        { EUnlockingMethod.SCORE_OVERTIME_TOUCHDOWN, "Score {0} golden goals" },
        { EUnlockingMethod.WIN, "Win {0} matches" },
        { EUnlockingMethod.PLAYED_GAMES, "Play {0} matches" },
        { EUnlockingMethod.PLAY_DAYS, "Play {0} days" },
        { EUnlockingMethod.REACH_RANK, "Reach rank {0}" },
        { EUnlockingMethod.BALL_POSSESSION, "Hold the ball for {0} seconds" },
        { EUnlockingMethod.DISTANCE, "Carry the ball {0} yards" },
    };

    /// <summary>
    /// An unknown key is returned as it is.
    /// </summary>
    public static string GetTranslation(string _Key)
    {
        // A null key makes TryGetValue throw ArgumentNullException instead of falling back to the
        // key.
        return s_Translations.TryGetValue(_Key, out string lText) ? lText : _Key;
    }

    public static string GetMatchResult(MatchResult _Result)
    {
        // Every value other than Success and Defeat falls to the default, so it reads "DRAW".
        switch (_Result)
        {
            case MatchResult.Success:
                return "VICTORY";
            case MatchResult.Defeat:
                return "DEFEAT";
            default:
                return "DRAW";
        }
    }

    public static string GetRank(int _RankStep)
    {
        // The step must lie in 0 to 5, one per name; any other index throws
        // IndexOutOfRangeException.
        return s_RankNames[_RankStep];
    }

    public static string GetChallenge(EUnlockingMethod _Method, EUnlockingTimeframe _Timeframe, float _Goal)
    {
        // A method with no entry throws KeyNotFoundException; a goal of 10 with TACKLE gives "Make
        // 10 tackles", and NONE gives an empty string whatever the goal.
        string lChallenge = string.Format(s_Challenges[_Method], _Goal);
        // Only ONE_GAME appends the suffix, so WIN with a goal of 3 gives "Win 3 matches in one
        // game".
        return _Timeframe == EUnlockingTimeframe.ONE_GAME ? lChallenge + " in one game" : lChallenge;
    }
}
