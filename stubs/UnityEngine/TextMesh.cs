// Stand-in of Unity's TextMesh, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// 3D text in the world.
    /// </summary>
    public class TextMesh : Component
    {
    }
}
