/// <summary>
/// Team A runs up the pitch; every other value runs down.
/// </summary>
public enum Team
{
	A,
	B,
	Neutral,
	None,
}
