/// <summary>
/// Outcome of a match; RankingManager.RefreshXP passes only Success or Defeat.
/// </summary>
public enum MatchResult
{
	Success,
	Defeat,
	Draw,
}
