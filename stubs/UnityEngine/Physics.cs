// A stand-in for the Unity engine's physics: every collider is a sphere.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider base class has no radius; here every collider is tested as a sphere of
        /// this radius around its transform position.
        /// </summary>
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics
    {
        /// <summary>
        /// Finds the nearest collider on the ray whose object's layer is in the mask. A collider
        /// that holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            foreach (Collider c in Engine.Active<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 m = origin - c.transform.position;
                float b = Vector3.Dot(m, dir), q = Vector3.Dot(m, m) - c.radius * c.radius;
                if (q <= 0 || b * b < q) continue;
                float t = -b - (float)Math.Sqrt(b * b - q);
                if (t < 0 || t > maxDistance || (hitInfo.collider != null && t >= hitInfo.distance)) continue;
                Vector3 point = origin + dir * t;
                hitInfo = new RaycastHit { point = point, normal = (point - c.transform.position).normalized, collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }
    }
}
