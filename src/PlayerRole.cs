/// <summary>
/// A PlayerData's role within its team: attacker or defender.
/// </summary>
public enum PlayerRole
{
	Attacker,
	Defender,
}
