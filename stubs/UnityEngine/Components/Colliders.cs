// Stand-in for Unity's engine (UnityEngine): plain replacement so the game's scripts compile and run.
// Colliders are shapes in world space that the physics queries test; bodies keep their flags; there is no simulation.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        // The nearest point of the shape to p (p itself when inside), in world space.
        internal virtual Vector3 Nearest(Vector3 p)
        {
            return transform.position;
        }

        internal virtual Vector3 WorldCenter
        {
            get { return transform.position; }
        }

        // The largest distance of a point of the shape from WorldCenter.
        internal virtual float Extent
        {
            get { return 0f; }
        }

        internal static float MaxScale(Vector3 scale)
        {
            return Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 Nearest(Vector3 p)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            Vector3 min = center - size * 0.5f;
            Vector3 max = center + size * 0.5f;
            Vector3 clamped = new Vector3(Mathf.Clamp(local.x, min.x, max.x), Mathf.Clamp(local.y, min.y, max.y), Mathf.Clamp(local.z, min.z, max.z));
            return clamped.Equals(local) ? p : transform.TransformPoint(clamped);
        }

        internal override Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal override float Extent
        {
            get { return Vector3.Scale(transform.lossyScale, size * 0.5f).magnitude; }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal override Vector3 Nearest(Vector3 p)
        {
            Vector3 c = WorldCenter;
            Vector3 offset = p - c;
            return offset.magnitude <= Extent ? p : c + offset.normalized * Extent;
        }

        internal override Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal override float Extent
        {
            get { return radius * MaxScale(transform.lossyScale); }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        // The capsule's axis: 0 x, 1 y, 2 z.
        public int direction { get; set; } = 1;

        internal override Vector3 Nearest(Vector3 p)
        {
            return Capsule.Nearest(transform, center, radius, height, direction, p);
        }

        internal override Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal override float Extent
        {
            get { return Capsule.Extent(transform, radius, height, direction); }
        }
    }

    // The controller is a capsule standing on its y axis.
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        internal override Vector3 Nearest(Vector3 p)
        {
            return Capsule.Nearest(transform, center, radius, height, 1, p);
        }

        internal override Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal override float Extent
        {
            get { return Capsule.Extent(transform, radius, height, 1); }
        }
    }

    internal static class Capsule
    {
        internal static Vector3 Nearest(Transform t, Vector3 center, float radius, float height, int axis, Vector3 p)
        {
            float r = Radius(t, radius, axis);
            float half = Extent(t, radius, height, axis) - r;
            Vector3 local = Vector3.zero;
            local[axis] = 1f;
            Vector3 dir = t.TransformDirection(local);
            Vector3 c = t.TransformPoint(center);
            Vector3 onAxis = c + dir * Mathf.Clamp(Vector3.Dot(p - c, dir), -half, half);
            Vector3 offset = p - onAxis;
            return offset.magnitude <= r ? p : onAxis + offset.normalized * r;
        }

        internal static float Extent(Transform t, float radius, float height, int axis)
        {
            return Mathf.Max(height * 0.5f * Mathf.Abs(t.lossyScale[axis]), Radius(t, radius, axis));
        }

        static float Radius(Transform t, float radius, int axis)
        {
            Vector3 scale = t.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(scale[(axis + 1) % 3]), Mathf.Abs(scale[(axis + 2) % 3]));
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public float mass { get; set; } = 1f;

        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            switch (mode)
            {
                case ForceMode.Force:
                    velocity += force * Time.fixedDeltaTime / mass;
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.fixedDeltaTime;
                    break;
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                default:
                    velocity += force;
                    break;
            }
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 offset = transform.position - from;
            float distance = offset.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = distance > 0f ? offset / distance : Vector3.up;
            AddForce(direction * explosionForce * falloff, mode);
        }
    }
}
