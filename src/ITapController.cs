/*
 * Takes the position of a tap through its single callback.
 */
using UnityEngine;

public interface ITapController
{
    void OnTap(Vector3 _Pos);
}
