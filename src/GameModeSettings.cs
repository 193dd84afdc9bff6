/// <summary>
/// A game mode with its value (streak length, periods...) and its duration in real seconds and in
/// game seconds.
/// </summary>
public class GameModeSettings
{
    public GameMode GameMode { get; private set; }
    public int ModeValue { get; private set; }
    public int ModeDurationRealTime { get; private set; }
    public int ModeDurationGameTime { get; private set; }

    public GameModeSettings(GameMode _GameMode, int _ModeValue, int _RealTime, int _GameTime)
    {
        GameMode = _GameMode;
        ModeValue = _ModeValue;
        ModeDurationRealTime = _RealTime;
        ModeDurationGameTime = _GameTime;
    }
}
