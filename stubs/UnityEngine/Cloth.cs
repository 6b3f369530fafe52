// Stand-in of Unity's Cloth, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>A cloth's colliders, kept as set; cloth is not simulated.</summary>
    public class Cloth : Component
    {
        public ClothSphereColliderPair[] sphereColliders { get; set; } = new ClothSphereColliderPair[0];
        public CapsuleCollider[] capsuleColliders { get; set; } = new CapsuleCollider[0];
    }

    /// <summary>One sphere, or two joined, that a cloth collides with.</summary>
    public struct ClothSphereColliderPair
    {
        public ClothSphereColliderPair(SphereCollider a)
        {
            first = a;
        }

        public SphereCollider first { get; set; }
    }
}
