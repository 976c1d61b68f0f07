// Stands in for UnityEngine's 2D physics as src/ uses it, without contacts: Rigidbody2D (no gravity,
// mass 1) moves by its velocity each fixed step; box and circle colliders are shapes for the raycasts
// (Physics2D.Raycast, and Physics.Raycast against them in the z = 0 plane). Triggers and collisions
// are the host's to send (Collision2D has a public constructor for that).
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        RigidbodyType2D body_type = RigidbodyType2D.Dynamic;

        public RigidbodyType2D bodyType
        {
            get { return body_type; }
            // a Static body does not move at all: it keeps no velocity
            set { body_type = value; if (value == RigidbodyType2D.Static) velocity = new Vector2(0f, 0f); }
        }

        // ForceMode2D.Force: force x fixed step into the velocity of a Dynamic body (mass 1).
        public void AddForce(Vector2 force)
        {
            if (body_type != RigidbodyType2D.Dynamic) return;
            float dt = Time.fixedDeltaTime;
            velocity = new Vector2(velocity.x + force.x * dt, velocity.y + force.y * dt);
        }

        // Dynamic and Kinematic bodies move by their velocity (Unity: a Kinematic body still moves
        // by its velocity, forces don't change it).
        protected internal override void engine_fixed_step()
        {
            if (body_type == RigidbodyType2D.Static) return;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * Time.deltaTime, p.y + velocity.y * Time.deltaTime, p.z);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        // shape centre in world space (position + offset scaled by localScale) and the scale
        internal void engine_centre(out float cx, out float cy, out float sx, out float sy)
        {
            Vector3 p = transform.position, s = transform.localScale;
            sx = s.x; sy = s.y;
            cx = p.x + offset.x * sx; cy = p.y + offset.y * sy;
        }

        // Distance t along the unit direction (dx, dy) at which the ray from (ox, oy) meets the
        // shape; 0 when it starts inside.
        internal abstract bool engine_enter(float ox, float oy, float dx, float dy, out float t);

        internal bool engine_contains(float x, float y)
        {
            float t;
            return engine_enter(x, y, 1f, 0f, out t) && t == 0f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override bool engine_enter(float ox, float oy, float dx, float dy, out float t)
        {
            float cx, cy, sx, sy;
            engine_centre(out cx, out cy, out sx, out sy);
            float hx = System.Math.Abs(size.x * sx) / 2f, hy = System.Math.Abs(size.y * sy) / 2f;
            float near = 0f, far = float.PositiveInfinity;
            bool met = slab(ox, dx, cx - hx, cx + hx, ref near, ref far) && slab(oy, dy, cy - hy, cy + hy, ref near, ref far);
            t = near;
            return met;
        }

        static bool slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (d == 0f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            if (a > b) { float s = a; a = b; b = s; }
            near = System.Math.Max(near, a); far = System.Math.Min(far, b);
            return near <= far;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool engine_enter(float ox, float oy, float dx, float dy, out float t)
        {
            float cx, cy, sx, sy;
            engine_centre(out cx, out cy, out sx, out sy);
            float r = radius * System.Math.Max(System.Math.Abs(sx), System.Math.Abs(sy));
            float fx = ox - cx, fy = oy - cy;
            float c = fx * fx + fy * fy - r * r, b = fx * dx + fy * dy;
            t = 0f;
            if (c <= 0f) return true;
            float disc = b * b - c;
            if (b > 0f || disc < 0f) return false;
            t = -b - (float)System.Math.Sqrt(disc);
            return true;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Collider2D collider { get; private set; }

        // other: the object collided with
        public Collision2D(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider2D>();
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        // The nearest enabled collider of an active object that the ray meets (one it starts in: at once).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float len = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (len == 0f) return hit;
            float dx = direction.x / len, dy = direction.y / len, t;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.isActiveAndEnabled || !c.engine_enter(origin.x, origin.y, dx, dy, out t)) continue;
                if (t > distance || (hit.collider != null && t >= hit.distance)) continue;
                hit.collider = c; hit.distance = t;
                hit.point = new Vector2(origin.x + dx * t, origin.y + dy * t);
            }
            return hit;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider2D collider;     // Unity's is a 3D Collider: here the 2D collider met
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // The 2D colliders as shapes in the z = 0 plane: the ray meets the plane at one point, and
        // hits the first enabled collider of an active object containing it; the normal faces the ray.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = new RaycastHit();
            Vector3 o = ray.origin, d = ray.direction;
            if (d.z == 0f) return false;
            float t = -o.z / d.z;
            if (t < 0f || t * (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) > maxDistance) return false;
            float x = o.x + d.x * t, y = o.y + d.y * t;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.isActiveAndEnabled || !c.engine_contains(x, y)) continue;
                hit.collider = c;
                hit.point = new Vector3(x, y, 0f);
                hit.normal = new Vector3(0f, 0f, d.z > 0f ? -1f : 1f);
                return true;
            }
            return false;
        }
    }
}
