// Stand-in for TextMesh Pro: the text components keep their text and colour.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [UnityEngine.SerializeField] private string m_text = string.Empty;
        public virtual string text { get => m_text; set => m_text = value ?? string.Empty; }
    }

    /// <summary>TextMesh Pro text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>TextMesh Pro text in the world (e.g. a label above a player).</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
