/// <summary>
/// Five difficulty levels in rising order, very easy to very hard.
/// </summary>
public enum IaDifficulty
{
	VeryEasy,
	Easy,
	Medium,
	Hard,
	VeryHard,
}
