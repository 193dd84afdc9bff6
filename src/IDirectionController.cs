/*
 * Callbacks for a move: its start, each offset during it, its end.
 */
using UnityEngine;

public interface IDirectionController
{
    void OnStartMove();
    void OnMove(Vector3 _Offset);
    void OnEndMove();
}
