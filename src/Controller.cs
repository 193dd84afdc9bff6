/*
 * Base for input sources: Update calls GetInputDirection every frame, and subclasses report
 * through three events that start with empty handlers.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class Controller : MonoBehaviour 
{
    public UnityAction<Vector2> OnDirectionReceived = delegate (Vector2 _Direction) { };
    public UnityAction<Vector2> OnInputDown = delegate (Vector2 _Direction) { };
    public UnityAction<Vector2> OnInputUp = delegate (Vector2 _Direction) { };

    protected abstract void GetInputDirection();
    public void Update()
    {
        GetInputDirection();
    }
}
