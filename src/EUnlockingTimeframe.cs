/// <summary>
/// ONE_GAME progress is cleared at the end of every match; NONE keeps it across matches.
/// </summary>
public enum EUnlockingTimeframe
{
	NONE,
	ONE_GAME,
}
