/// <summary>
/// Two kinds of start button, numbered 0 and 1 in declared order.
/// </summary>
public enum StartBtnType
{
	Standard,
	DiamondRush,
}
