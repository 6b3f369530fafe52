// Stand-in of Unity's UI package (UnityEngine.UI), written from the scripts' use (never from Unity's source).
namespace UnityEngine.UI
{
    /// <summary>
    /// A UI label; keeps its text.
    /// </summary>
    public class Text : Behaviour
    {
        private string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value;
        }
    }

    /// <summary>
    /// A UI slider (the scripts only hold references to it).
    /// </summary>
    public class Slider : Behaviour { }

    /// <summary>
    /// A UI button (the scripts only find it and reach its GameObject).
    /// </summary>
    public class Button : Behaviour { }
}
