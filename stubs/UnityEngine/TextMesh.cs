// Stand-in of Unity's TextMesh, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// 3D text in the world; keeps its text.
    /// </summary>
    public class TextMesh : Component
    {
        private string m_Text;

        public string text
        {
            get => m_Text;
            set => m_Text = value;
        }
    }
}
