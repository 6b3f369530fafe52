// Stand-in of Unity's ScriptableObject, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// A data asset. One made with new has no engine object, so it equals null; CreateInstance makes a live one.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Engine.New(typeof(T));
            o.MakeAlive();
            return o;
        }
    }
}
