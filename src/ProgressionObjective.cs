using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Empty component with no behaviour of its own.
/// </summary>
public class ProgressionObjective : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
