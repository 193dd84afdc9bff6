/*
 * Names bonus kinds with fixed values 0 to 4, None being 0.
 */
using UnityEngine;

public enum BonusMode
{
	None = 0,
	Tackle = 1,
	Dodge = 2,
	Interception = 3,
	Catch = 4,
}
