using UnityEngine;

/// <summary>
/// Base of the scene's managers and views. Instance is looked up on first use, inactive objects
/// included, and looked up again once a scene reload has destroyed the old one.
/// </summary>
public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = FindObjectOfType<T>(true);
            return s_Instance;
        }
    }
}
