/*
 * Maps each unlocking method to the sprite shown for its objective. GetObjectiveIcon scans the
 * editor-set list in order.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/ObjectiveIcon", fileName = "ObjectiveIconData")]
public class ObjectiveIconData : ScriptableObject
{
    [Serializable]
    public struct ObjectiveIcon
    {
        public EUnlockingMethod m_UnlockingMethod;
        public Sprite m_Icon;
    }

    public ObjectiveIcon[] m_ObjectiveIcons;

    /// <summary>
    /// Null when no icon is set for the method.
    /// </summary>
    public Sprite GetObjectiveIcon(EUnlockingMethod _UnlockingMethod)
    {
        // The first entry with the method wins, so a later duplicate is never returned.
        for (int i = 0; i < m_ObjectiveIcons.Length; i++)
        {
            if (m_ObjectiveIcons[i].m_UnlockingMethod == _UnlockingMethod)
            {
                return m_ObjectiveIcons[i].m_Icon;
            }
        }

        return null;
    }
}
