/*
 * Names skin contexts; Shop is 0 and the rest follow as 1 to 3.
 */
using UnityEngine;

public enum CharacterSkinType
{
	Shop = 0,
	Celebration,
	InGame,
	RagDoll,
}
