// Stand-in of Unity's joints, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>A joint to another body; kept as set, not simulated.</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    /// <summary>A joint that holds two bodies together.</summary>
    public class FixedJoint : Joint
    {
    }

    /// <summary>A ragdoll joint; its limits are structs, read and written as copies.</summary>
    public class CharacterJoint : Joint
    {
        public float projectionDistance { get; set; } = 0.1f;
        public SoftJointLimit lowTwistLimit { get; set; }
        public SoftJointLimit highTwistLimit { get; set; }
        public SoftJointLimit swing1Limit { get; set; }
        public SoftJointLimit swing2Limit { get; set; }
    }

    /// <summary>A joint limit.</summary>
    public struct SoftJointLimit
    {
        public float limit { get; set; }
        public float contactDistance { get; set; }
    }
}
