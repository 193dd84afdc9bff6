using UnityEngine;

public interface ITouchDirectionController
{
    /// <summary>
    /// The normalised direction from the press point to the pointer, zero when it has not moved.
    /// </summary>
    void OnMove(Vector2 _Direction);
}
