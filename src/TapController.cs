/*
 * On each left-mouse-button press, converts the pointer position into the form selected by
 * m_PosType and forwards it to the ITapController found on the same GameObject. A single vector
 * field is reused for every tap.
 */
using UnityEngine;


public sealed class TapController : InputController {

    private ITapController m_TapController;
    private Vector3 m_PosBuffer;

    protected override void Awake() {
        base.Awake();
        
        m_TapController = GetComponent<ITapController>();
        m_PosBuffer = Vector3.zero;
    }

    private void Update() {
        if(Input.GetMouseButtonDown(0)) {
            // A position type not listed here forwards nothing.
            switch(m_PosType) {
                case PositionType .SCREEN: {
                    m_PosBuffer.Set(Input.mousePosition.x , Input.mousePosition.y , 0f);
                    m_TapController.OnTap(m_PosBuffer);
                } break;
                case PositionType .SCREEN_PERCENT: {
                    // Divides by screen size, so pixel (540, 960) on a 1080 by 1920 screen becomes
                    // (0.5, 0.5).
                    m_PosBuffer.Set(Input.mousePosition.x/Screen.width , Input.mousePosition.y/Screen.height , 0f);
                    m_TapController.OnTap(m_PosBuffer);
                } break;
                case PositionType .WORLD: {
                    // ScreenToWorldPoint reads z as the distance from the camera, so the depth
                    // from GetDepth sets how far into the scene the tap lands.
                    m_PosBuffer.Set(Input.mousePosition.x , Input.mousePosition.y , GetDepth());
                    m_TapController.OnTap(m_Camera.ScreenToWorldPoint(m_PosBuffer));
                } break;
            }
        }
    }
}
