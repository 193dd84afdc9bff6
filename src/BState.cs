/*
 * Names behaviour states; StandBy is 0 and the rest count up from 1 to 9 in declared order.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public enum BState
{
	StandBy = 0,
	BumpNearestToBall,
    PredictRushBallHolder,
	DodgeNearestToSelf,
	StraightToTouchdown,
	StraightToBall,
	DefendTouchDown,
	DefendBallHolder,
	OrbitingBallHolder,
	StraightForwardAndDodge
}
