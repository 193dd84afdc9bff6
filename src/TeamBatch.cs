/// <summary>
/// Five sources for teams, numbered 0 to 4 in declared order.
/// </summary>
public enum TeamBatch
{
	PremadeV1Easy,
	PremadeV1Medium,
	PremadeV2Medium,
	RandomizerV1,
	Random,
}
