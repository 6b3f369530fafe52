// Stand-in of Unity's colliders and CharacterController, written from the scripts' use
// (never from Unity's source).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of the colliders. For queries each one is a world axis-aligned box or a sphere.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual bool HasShape => false;

        /// <summary>The world box (min, max); or, when radius &gt; 0, a sphere centred at min.</summary>
        internal virtual void WorldShape(out Vector3 min, out Vector3 max, out float radius)
        {
            min = max = default;
            radius = 0;
        }

        /// <summary>The world box around the local box center +- half.</summary>
        internal void Box(Vector3 center, Vector3 half, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                Vector3 p = transform.TransformPoint(center + corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    /// <summary>A box collider.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool HasShape => true;

        internal override void WorldShape(out Vector3 min, out Vector3 max, out float radius)
        {
            Box(center, size * 0.5f, out min, out max);
            radius = 0;
        }
    }

    /// <summary>A sphere collider; the radius grows with the largest scale axis.</summary>
    public class SphereCollider : Collider
    {
        public Vector3 center { get; }
        public float radius { get; set; } = 0.5f;

        internal override bool HasShape => true;

        internal override void WorldShape(out Vector3 min, out Vector3 max, out float radius)
        {
            Vector3 s = transform.lossyScale;
            min = max = transform.TransformPoint(center);
            radius = this.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    /// <summary>An upright capsule collider, seen as its box.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;

        internal override bool HasShape => true;

        internal override void WorldShape(out Vector3 min, out Vector3 max, out float radius)
        {
            Box(center, new Vector3(this.radius, Math.Max(height / 2, this.radius), this.radius), out min, out max);
            radius = 0;
        }
    }

    /// <summary>A wheel collider; it takes no part in queries.</summary>
    public class WheelCollider : Collider
    {
    }

    /// <summary>What a CharacterController.Move touched.</summary>
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }

    /// <summary>
    /// An upright capsule moved by Move: it goes where it is moved, except that it does not go down
    /// through a solid collider below it (it comes to rest on top, or steps up to 0.3 onto one).
    /// Its own object and children are not obstacles.
    /// </summary>
    public class CharacterController : Collider
    {
        private const float StepOffset = 0.3f;

        public Vector3 center { get; set; }
        public float radius { get; } = 0.5f;
        public float height { get; } = 2;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override bool HasShape => true;

        internal override void WorldShape(out Vector3 min, out Vector3 max, out float radius)
        {
            Box(center, new Vector3(this.radius, Math.Max(height / 2, this.radius), this.radius), out min, out max);
            radius = 0;
        }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            Transform self = transform;
            Vector3 start = self.position;
            WorldShape(out Vector3 min, out Vector3 max, out _);
            float bottom = min.y, ground = float.NegativeInfinity;
            foreach (Collider c in Physics.Colliders(Physics.AllLayers))
            {
                if (c.isTrigger || c.transform.IsChildOf(self))
                {
                    continue;
                }
                c.WorldShape(out Vector3 cmin, out Vector3 cmax, out float r);
                if (r > 0)
                {
                    cmax = cmin + Vector3.one * r;
                    cmin -= Vector3.one * r;
                }
                bool under = cmin.x < max.x + motion.x && cmax.x > min.x + motion.x && cmin.z < max.z + motion.z && cmax.z > min.z + motion.z;
                if (under && cmax.y <= bottom + StepOffset && cmax.y >= bottom + motion.y - 1e-4f && cmax.y > ground)
                {
                    ground = cmax.y;
                }
            }
            isGrounded = motion.y <= 0 && ground > float.NegativeInfinity;
            if (isGrounded)
            {
                motion.y = ground - bottom;
            }
            self.position = start + motion;
            velocity = Time.deltaTime > 0 ? (self.position - start) / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }
}
