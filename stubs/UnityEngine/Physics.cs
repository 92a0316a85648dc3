// Stand-in for Unity's 3D trigger colliders: spheres and boxes (boxes as axis-aligned), checked for
// overlap by Engine once per fixed step.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Colliders start as triggers in this stub, while Unity's colliders start with isTrigger
        /// false.
        /// </summary>
        public bool isTrigger = true;
        internal Vector3 min, max, worldCenter;
        internal float worldRadius;

        internal virtual void Refresh() { }
        internal bool Overlaps(Collider o)
        {
            if (this is SphereCollider && o is SphereCollider)
            {
                float r = worldRadius + o.worldRadius;
                return (worldCenter - o.worldCenter).sqrMagnitude <= r * r;
            }
            if (this is SphereCollider) return o.Overlaps(this);
            if (o is SphereCollider)
            {
                // Box against sphere: the closest point of the box to the sphere's centre.
                Vector3 c = o.worldCenter;
                Vector3 p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
                return (p - c).sqrMagnitude <= o.worldRadius * o.worldRadius;
            }
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override void Refresh()
        {
            Vector3 s = transform.lossyScale;
            worldCenter = transform.TransformPoint(center);
            worldRadius = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 r = new Vector3(worldRadius, worldRadius, worldRadius);
            min = worldCenter - r; max = worldCenter + r;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void Refresh()
        {
            Vector3 s = transform.lossyScale;
            worldCenter = transform.TransformPoint(center);
            // Rotation is ignored here: the box stays aligned with the world axes, while a Unity
            // box collider turns with its transform.
            Vector3 h = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) / 2f;
            min = worldCenter - h; max = worldCenter + h;
        }
    }
}
