// Stand-in for the Unity engine: box colliders and the raycast.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A box of size, centred on its transform and aligned to the world axes.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(d[i]) >= (size[i] + other.size[i]) / 2) return false;
            }
            return true;
        }

        // How far along the ray it enters the box; -1 when it misses or starts inside.
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 centre = transform.position;
            for (int i = 0; i < 3; i++) {
                float low = centre[i] - size[i] / 2 - origin[i], high = centre[i] + size[i] / 2 - origin[i];
                if (direction[i] == 0) {
                    if (low > 0 || high < 0) return -1;
                    continue;
                }
                near = Math.Max(near, Math.Min(low / direction[i], high / direction[i]));
                far = Math.Min(far, Math.Max(low / direction[i], high / direction[i]));
            }
            return near > 0 && near <= far ? near : -1;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider on an active object that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            Vector3 unit = direction.normalized;
            foreach (var c in Engine.All<Collider>()) {
                float distance = c.Enter(origin, unit);
                if (distance >= 0 && distance <= nearest) {
                    nearest = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider;
        }
    }
}
