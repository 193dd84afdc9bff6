using UnityEngine;

/// <summary>
/// A set of puppets shown on one screen (shop, results, intro).
/// </summary>
public class PuppetStage : MonoBehaviour
{
    public void Activate(bool _IsActive)
    {
        gameObject.SetActive(_IsActive);
    }
}
