/// <summary>
/// How an opponent is picked; bonus modes use Selection, batches Random.
/// </summary>
public enum MatchmakingType
{
	Rank,
	Skill,
	Selection,
	Random,
}
