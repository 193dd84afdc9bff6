/*
 * Slides this object from m_BasePos to m_FinalPos along m_CurveAnimation over m_AnimationTime
 * seconds, then holds for m_PauseAnimationTime seconds and starts over. Update alternates the two
 * phases on one shared m_Timer, which Reset zeroes at each switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShinyButton : MonoBehaviour
{
    public Vector3 m_BasePos = default;
    public Vector3 m_FinalPos = default;
    public float m_AnimationTime = default;
    public float m_PauseAnimationTime = default;
    public AnimationCurve m_CurveAnimation = default;
    private float m_Timer = default;

    private bool m_IsPause = default;

    void Awake()
    {
        m_Timer = 0f;
        m_IsPause = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IsPause)
        {
            if (m_Timer < m_PauseAnimationTime)
            {
                m_Timer += Time.deltaTime;
            }
            else
            {
                Reset(false);
            }
        }
        else
        {
            if (m_Timer < m_AnimationTime)
            {
                m_Timer += Time.deltaTime;
                // Timer over duration is the curve input: 0.25 s into a 0.5 s slide evaluates the
                // curve at 0.5. The final frame can pass 1 because the check comes before the
                // increment.
                transform.localPosition = Vector3.Lerp(m_BasePos, m_FinalPos, m_CurveAnimation.Evaluate(m_Timer / m_AnimationTime));
            }
            else
            {
                Reset(true);
            }
        }
    }

    private void Reset(bool _State)
    {
        m_IsPause = _State;
        m_Timer = 0f;
    }
}
