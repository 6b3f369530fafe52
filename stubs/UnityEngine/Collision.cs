// Stand-in of Unity's Collision and ContactPoint, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// A contact with another collider, as OnCollisionEnter receives it. The host builds it; its
    /// gameObject is the other side's Rigidbody object when there is one.
    /// </summary>
    public class Collision
    {
        private readonly Collider m_Collider;
        private readonly Rigidbody m_Rigidbody;
        private readonly ContactPoint[] m_Contacts;

        public Collision(Collider other, Vector3 point)
        {
            m_Collider = other;
            m_Rigidbody = other.attachedRigidbody;
            m_Contacts = new[] { new ContactPoint(point) };
        }

        public Rigidbody rigidbody => m_Rigidbody;
        public GameObject gameObject => m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider.gameObject;
        public ContactPoint[] contacts => m_Contacts;
    }

    /// <summary>A point of contact.</summary>
    public struct ContactPoint
    {
        private readonly Vector3 m_Point;

        internal ContactPoint(Vector3 point)
        {
            m_Point = point;
        }

        public Vector3 point => m_Point;
    }
}
