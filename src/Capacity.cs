/*
 * Names four fill levels with fixed values from Empty at 0 to Overflowed at 3.
 */
using UnityEngine;

public enum Capacity
{
	Empty = 0,
	StillAvailable = 1,
	Full = 2,
	Overflowed = 3,
}
