/// <summary>
/// Two settings for the user's player, Standard first with value 0.
/// </summary>
public enum UserPlayerData
{
	Standard,
	NoBallHolderSlowDown,
}
