/*
 * Tints one team's touchdown area by setting its renderer's material colour; any team other than A
 * or B is ignored.
 */
using System.Xml.Serialization;
using UnityEngine;

public class PitchBase : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer m_TouchdownAreaTeamA;
    [SerializeField]
    private MeshRenderer m_TouchdownAreaTeamB;

    public void SetColor(Team _Team, Color _Color)
    {
        switch (_Team)
        {
            // Accessing .material gives this renderer its own material instance.
            case Team.A: m_TouchdownAreaTeamA.material.color = _Color; break;
            case Team.B: m_TouchdownAreaTeamB.material.color = _Color; break;
        }
    }
}
