// Stand-in of the TextMeshPro package (TMPro), written from the scripts' use (never from its source).
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// A TextMeshPro UI label; keeps its text.
    /// </summary>
    public class TextMeshProUGUI : Behaviour
    {
        private string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value;
        }
    }
}
