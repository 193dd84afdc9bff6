/*
 * Shows this skin object only while the ball visual's chosen skin matches SkinID, and switches the
 * child trail when the ball singleton raises its trail event; Init must run first, since both
 * handlers rely on what it sets.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class BallSkin : MonoBehaviour
{
    public int SkinID { get; set; }

    private TrailRenderer m_TrailRenderer;
    private Ball m_Ball;
    
    public void Init(BallVisual _BallVisual, int _ID = -1)
    {         
        if (_ID >= 0)
        {
            SkinID = _ID;
        }

        _BallVisual.OnBallChanged += OnBallSkinChanged;
        m_TrailRenderer = GetComponentInChildren<TrailRenderer>();
        m_Ball = SingletonMB<Ball>.Instance;
        m_Ball.OnTrailEnable += ActivateTrail;
    }

    private void OnBallSkinChanged(BallSkinData _Data)
    {
        gameObject.SetActive(_Data.SkinID == SkinID);
    }

    public void ActivateTrail(bool _IsActive)
    {
        if (!_IsActive)
            m_TrailRenderer.Clear();
        m_TrailRenderer.enabled = _IsActive;
    }
}
