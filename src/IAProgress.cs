/// <summary>
/// Three steps of change, ordered easier, then same, then harder.
/// </summary>
public enum IAProgress
{
	Easier,
	Same,
	Harder,
}
