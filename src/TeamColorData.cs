/*
 * Asset holding a team's material, bright and dark colours, sprite and colour family. Show tints
 * the icon with the material's colour and sets the team sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu (menuName = "Data/TeamColor", fileName = "TeamColorData")]
public class TeamColorData : UnlockableData 
{ 
    public Material m_TeamMat;
	public Color m_TeamBrightColor;
    public Color m_TeamDarkColor;
    public Sprite m_TeamSprite;

    [Tooltip("If not empty, can't be matched against people of the same Family")]
    public string m_ColorFamily;

    public override void Show(Image _Icon)
    {
        _Icon.color = m_TeamMat.color;
        _Icon.sprite = m_TeamSprite;
    }
}
