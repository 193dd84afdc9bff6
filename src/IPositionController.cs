/*
 * Move callbacks taking a start position, each offset, then an end position.
 */
using UnityEngine;

public interface IPositionController
{
    void OnStartMove(Vector3 _Pos);
    void OnMove(Vector3 _Offset);
    void OnEndMove(Vector3 _Pos);
}
