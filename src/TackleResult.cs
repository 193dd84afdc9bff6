/// <summary>
/// Five outcomes of a tackle, numbered 0 to 4 in declared order.
/// </summary>
public enum TackleResult
{
	Nothing,
	Success,
	SuccessInterception,
	Draw,
	Failure,
}
