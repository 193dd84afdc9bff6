/// <summary>
/// Two values: picked by the player, or drawn at random.
/// </summary>
public enum ESelectionType
{
	PLAYER_SELECTED,
	RANDOM,
}
