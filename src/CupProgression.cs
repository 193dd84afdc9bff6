/*
 * Builds one cup prefab instance per progress step under a container and fills the first ones up
 * to the current progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class CupProgression : MonoBehaviour
{
    [Header("Cup prefabs")]
    [SerializeField]
    private GameObject m_CupPrefab = default;
    [SerializeField]
    private Transform m_CupContainer = default;

    private List<Cup> m_Cups = new List<Cup>();

    public void Initialize(int _ProgressMax, int _CurrentProgress)
    {
        for (int i = 0; i < _ProgressMax; i++)
        {
            Cup cup = CreateCup();
            // Example: max 5 and current 2 fill cups 0 and 1 and leave cups 2 to 4 empty. Each
            // call appends cups without removing earlier ones.
            cup.SetCupToActive(i < _CurrentProgress);
        }
    }

    private Cup CreateCup()
    {
        Cup cup = Instantiate(m_CupPrefab, m_CupContainer).GetComponent<Cup>();
        m_Cups.Add(cup);

        return cup;
    }
}
