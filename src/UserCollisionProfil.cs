/// <summary>
/// Two collision profiles for the user, Standard first with value 0.
/// </summary>
public enum UserCollisionProfil
{
	Standard,
	NeverSlowDown,
}
