// Stand-in of Unity's package namespaces that the scripts import but do not use, written from the
// scripts' use (never from Unity's source). A namespace exists only with a type in it.

namespace UnityEngine.InputSystem
{
    /// <summary>Placeholder; the game's input reaches it through RecollirObjectesController.</summary>
    public class PlayerInput : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Placeholder; scenes are built in code.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Placeholder.</summary>
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>Placeholder.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : System.Attribute
    {
    }
}
