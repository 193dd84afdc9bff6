using UnityEngine;

namespace Dalmevan.LevelViews
{
    /// <summary>
    /// A level's stars; hidden in every phase, shown only on request.
    /// </summary>
    public class SuccessStarsView : View<SuccessStarsView>
    {
        public GameObject[] m_Stars;

        public void Show(int _Stars)
        {
            Show();
            for (int i = 0; i < m_Stars.Length; i++)
            {
                m_Stars[i].SetActive(i < _Stars);
            }
        }
    }
}
