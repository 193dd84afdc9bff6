/*
 * Shows the spawner's child sprite in white, or makes it fully transparent for one player cohort;
 * the choice is made once at Start.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    private SpriteRenderer m_SpriteRenderer;

    private void Awake()
    {
        m_SpriteRenderer = this.GetComponentInChildren<SpriteRenderer>();
    }

    private void Start()
    {
        m_SpriteRenderer.color = Color.white;
        if (DalmevanSauce.GetPlayerCohort() == "With_AB_AllySpawnCloser")
            m_SpriteRenderer.color = new Color(0, 0, 0, 0);
    }
}
