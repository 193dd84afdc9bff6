using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the main camera for a moment in real time, then leaves it where it was.
/// </summary>
public class CameraShake : SingletonMB<CameraShake>
{
    public enum ShakePower
    {
        Light,
        Medium,
        Heavy,
    }

    private const float c_Duration = 0.25f;

    public void Shake(ShakePower _Power)
    {
        StartCoroutine(ShakeCoroutine(GetAmplitude(_Power)));
    }

    private float GetAmplitude(ShakePower _Power)
    {
        switch (_Power)
        {
            case ShakePower.Light:
                return Constants.Camera.Shake.c_Light;
            case ShakePower.Medium:
                return Constants.Camera.Shake.c_Medium;
            default:
                return Constants.Camera.Shake.c_Heavy;
        }
    }

    /// <summary>
    /// Each frame adds a random offset to the camera's local position and takes it back the next
    /// frame, so moves made meanwhile by MainCamera are kept.
    /// </summary>
    private IEnumerator ShakeCoroutine(float _Amplitude)
    {
        Transform lCamera = Camera.main.transform;
        float lEndTime = Time.unscaledTime + c_Duration;

        while (Time.unscaledTime < lEndTime)
        {
            Vector3 lOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * _Amplitude;
            lCamera.localPosition += lOffset;
            yield return null;
            lCamera.localPosition -= lOffset;
        }
    }
}
