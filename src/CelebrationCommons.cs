/*
 * Names celebration animations with fixed values 0 to 16, plus an interface whose implementers
 * play an animation given by its string name.
 */
using UnityEngine;
using UnityEngine.UI;

public enum CelebrationAnim
{
	Sad = 0,
	Idle = 1,
	Victory = 2,
	Chicken = 3,
	HipHop = 4,
	Robot = 5,
	Thriller = 6,
	Wave = 7,
	Jump = 8,
	HipHop2 = 9,
	BreakDance = 10,
	Clubing = 11,
	Ballet = 12,
	AirGuitar = 13,
	BellyDance = 14,
	PlayCrowd = 15,
	Twerk = 16,
}

public interface Celebration
{
	void PlayAnimation(string _Animation);
}
