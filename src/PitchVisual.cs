/*
 * Declares no members and carries no behaviour of its own.
 */
using UnityEngine;

public class PitchVisual : MonoBehaviour
{
}
