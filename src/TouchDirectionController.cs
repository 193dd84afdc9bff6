/*
 * Sends OnMove the unit direction from the press start point to the current pointer. It does so
 * every frame, including frames when no button is held.
 */
using UnityEngine;


public class TouchDirectionController : InputController {

    private ITouchDirectionController m_Controller;

    private Vector2 m_StartPosition;

    // Use this for initialization
    protected override void Awake() {
        base.Awake();

        m_Controller = GetComponent<ITouchDirectionController>();
    }

    // Update is called once per frame
    private void Update() {
        if(Input.GetMouseButtonDown(0)) {
            m_StartPosition = Input.mousePosition;
        }

        // Resetting the start point on release makes the difference zero, so normalized yields a
        // zero vector until the next press moves away from the stored point.
        if(Input.GetMouseButtonUp(0)) {
            m_StartPosition = Input.mousePosition;
        }

        Vector2 direction = ((Vector2)Input.mousePosition - m_StartPosition).normalized;

        m_Controller.OnMove(direction);
    }
}
