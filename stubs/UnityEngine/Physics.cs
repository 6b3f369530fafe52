// Stand-in of Unity's Physics queries, RaycastHit, Ray, Plane and LayerMask, written from the scripts'
// use (never from Unity's source).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Queries against the enabled colliders of active scene objects, seen as world axis-aligned
    /// boxes and spheres. Triggers are hit; a collider holding the ray's origin is not.
    /// No bodies are simulated.
    /// </summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        /// <summary>
        /// Gravity is a fixed value in this stub that scripts cannot change, unlike Unity, where
        /// Physics.gravity can also be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Unlike Unity, no overload here takes a QueryTriggerInteraction, so triggers are always
        /// hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float length = direction.magnitude;
            if (length == 0)
            {
                return false;
            }
            Vector3 d = direction / length;
            bool found = false;
            foreach (Collider c in Colliders(layerMask))
            {
                if (Hit(c, origin, d, out float t, out Vector3 normal) && t <= maxDistance && (!found || t < hitInfo.m_Distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { m_Collider = c, m_Distance = t, m_Normal = normal, m_Point = origin + d * t };
                }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers) => Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) =>
            Raycast(start, end - start, out _, (end - start).magnitude, layerMask);

        /// <summary>The colliders on the mask that touch the sphere, triggers included.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var found = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
            {
                c.WorldShape(out Vector3 min, out Vector3 max, out float r);
                Vector3 closest = r > 0 ? min : new Vector3(Math.Clamp(position.x, min.x, max.x),
                    Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
                if ((closest - position).magnitude <= radius + r)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        internal static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if ((layerMask & (1 << go.layer)) != 0 && go.Running)
                {
                    foreach (Component c in go.m_Components)
                    {
                        if (c is Collider col && col.enabled && col.HasShape)
                        {
                            yield return col;
                        }
                    }
                }
            }
        }

        private static bool Hit(Collider c, Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            c.WorldShape(out Vector3 min, out Vector3 max, out float r);
            normal = default;
            t = 0;
            if (r > 0)
            {
                Vector3 oc = o - min;
                float b = Vector3.Dot(oc, d), inside = oc.sqrMagnitude - r * r, disc = b * b - inside;
                if (inside < 0 || disc < 0 || (t = -b - (float)Math.Sqrt(disc)) < 0)
                {
                    return false;
                }
                normal = (o + d * t - min).normalized;
                return true;
            }
            // Slabs: the ray enters the box at the largest entry distance over the three axes.
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (ds[i] == 0)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i], s = -1;
                if (t1 > t2)
                {
                    (t1, t2) = (t2, t1);
                    s = 1;
                }
                if (t1 > near)
                {
                    near = t1;
                    axis = i;
                    sign = s;
                }
                far = Math.Min(far, t2);
            }
            if (near > far || near < 0)
            {
                return false;
            }
            t = near;
            normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
            return true;
        }
    }

    /// <summary>
    /// What a raycast hit; default (distance 0, no collider) on a miss.
    /// </summary>
    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;
        /// <summary>
        /// The collider is kept only to find the transform; unlike Unity's RaycastHit, this stub
        /// exposes no collider or rigidbody property.
        /// </summary>
        internal Collider m_Collider;

        public Vector3 point => m_Point;
        public Vector3 normal => m_Normal;
        public float distance => m_Distance;

        /// <summary>The attached Rigidbody's transform when there is one, else the collider's.</summary>
        public Transform transform
        {
            get
            {
                if (m_Collider == null)
                {
                    return null;
                }
                Rigidbody body = m_Collider.attachedRigidbody;
                return body != null ? body.transform : m_Collider.transform;
            }
        }
    }

    /// <summary>
    /// A half-line; the direction is normalised.
    /// </summary>
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin => m_Origin;
        public Vector3 direction => m_Direction;
        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
    }

    /// <summary>
    /// A plane through a point with a normal.
    /// </summary>
    public struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        /// <summary>True when the ray meets the plane ahead; enter is the distance along the ray.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, m_Normal);
            if (Mathf.Approximately(along, 0))
            {
                enter = 0;
                return false;
            }
            enter = (-Vector3.Dot(ray.origin, m_Normal) - m_Distance) / along;
            return enter > 0;
        }
    }

    /// <summary>
    /// A set of layers as bits.
    /// </summary>
    public struct LayerMask
    {
        /// <summary>
        /// Unlike Unity's LayerMask, this stub has no GetMask, NameToLayer or LayerToName, so masks
        /// can only be built from ints.
        /// </summary>
        private int m_Mask;

        public int value => m_Mask;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
    }
}
