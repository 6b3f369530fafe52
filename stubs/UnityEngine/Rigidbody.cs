// Stand-in of Unity's Rigidbody and ForceMode, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>How a force changes a body's velocity.</summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    /// <summary>
    /// A body's settings and velocities. Forces change the velocities at once, by ForceMode
    /// (a kinematic body ignores them); nothing integrates them into motion.
    /// Torque uses the mass as a plain inertia.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        private Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    return f * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration:
                    return f * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return f / mass;
                default:
                    return f;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity += Change(force, mode);
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                Vector3 w = angularVelocity + Change(torque, mode);
                angularVelocity = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
            }
        }

        /// <summary>
        /// A force away from the explosion (its centre lowered by upwardsModifier), falling off
        /// linearly to nothing at explosionRadius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - explosionPosition;
            float distance = d.magnitude;
            if (explosionRadius > 0 && distance > explosionRadius)
            {
                return;
            }
            d.y += upwardsModifier;
            AddForce(d.normalized * (explosionRadius > 0 ? explosionForce * (1 - distance / explosionRadius) : explosionForce), mode);
        }
    }
}
