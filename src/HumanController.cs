using UnityEngine;

/// <summary>
/// The user's steering: a drag from the press point gives the direction, in screen space (right
/// is +x, up is +y).
/// </summary>
public class HumanController : Controller
{
    private Vector2 m_PressPosition;

    protected override void GetInputDirection()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_PressPosition = Input.mousePosition;
            OnInputDown(m_PressPosition);
        }
        else if (Input.GetMouseButton(0))
        {
            Vector2 drag = (Vector2)Input.mousePosition - m_PressPosition;
            if (drag != Vector2.zero)
                OnDirectionReceived(drag.normalized);
        }

        if (Input.GetMouseButtonUp(0))
            OnInputUp(Input.mousePosition);
    }
}
