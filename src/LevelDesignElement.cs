/*
 * Pitch pieces that can be removed by destroying their entire GameObject.
 */
using UnityEngine;

public class LevelDesignElement : MonoBehaviour
{
    public void RemoveElement()
    {
        Destroy(this.gameObject);
    }
}
