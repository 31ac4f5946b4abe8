// A plain stand-in for the Unity engine: simple 2D physics with box colliders, one step per
// FixedUpdate. Bodies move by their velocity (Dynamic ones under gravity), solid contacts push
// Dynamic bodies out, and contacts are reported as trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1;
        public float angularVelocity;
        /// <summary>Stand-in setting: share of speed kept, reflected, after a solid contact.</summary>
        public float bounciness;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public bool IsTouchingLayers(int layerMask = -1) =>
            Physics2D.contacts.Any(p => (p.a == this && (layerMask & 1 << p.b.gameObject.layer) != 0)
                                     || (p.b == this && (layerMask & 1 << p.a.gameObject.layer) != 0));

        internal virtual (Vector2 min, Vector2 max) Bounds => (transform.position, transform.position);

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        internal bool on => enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override (Vector2 min, Vector2 max) Bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The box stays axis-aligned and ignores eulerAngles, unlike Unity, whose
                // BoxCollider2D turns with the transform.
                Vector2 half = new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2;
                Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
                return (c - half, c + half);
            }
        }
    }

    /// <summary>
    /// Only the other collider is carried, unlike Unity's Collision2D, which also gives contact
    /// points and relative velocity.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.01f;
        internal static List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        /// <summary>
        /// The angle argument is ignored, so the box is always axis-aligned, unlike Unity, which
        /// rotates it.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Colliders().Where(c => Overlap(c.Bounds, (point - size / 2, point + size / 2), 0)).ToArray();

        internal static void Clear()
        {
            contacts.Clear();
            ignored.Clear();
        }

        static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, float skin) =>
            a.min.x < b.max.x + skin && b.min.x < a.max.x + skin && a.min.y < b.max.y + skin && b.min.y < a.max.y + skin;

        /// <summary>The collider under a world point nearest the camera (lowest z), for pointer messages.</summary>
        internal static Collider2D TopAt(Vector2 p) =>
            Colliders().Where(c => Overlap(c.Bounds, (p, p), 0)).OrderBy(c => c.transform.position.z).FirstOrDefault();

        internal static void Step(float dt)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody2D>();
            foreach (Rigidbody2D rb in bodies)
            {
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                rb.transform.eulerAngles += new Vector3(0, 0, rb.angularVelocity * dt);
            }
            List<Collider2D> all = Colliders();
            foreach (Collider2D c in all.Where(c => !c.isTrigger && c.body?.bodyType == RigidbodyType2D.Dynamic))
                foreach (Collider2D o in all.Where(o => !o.isTrigger && o.body != c.body && !ignored.Contains((c, o))))
                    PushOut(c, o);
            Report(all);
        }

        static void PushOut(Collider2D c, Collider2D o)
        {
            var a = c.Bounds;
            var b = o.Bounds;
            if (!Overlap(a, b, 0)) return;
            Rigidbody2D rb = c.body;
            float dx = System.Math.Min(a.max.x, b.max.x) - System.Math.Max(a.min.x, b.min.x);
            float dy = System.Math.Min(a.max.y, b.max.y) - System.Math.Max(a.min.y, b.min.y);
            Vector2 v = rb.velocity;
            if (dx < dy)
            {
                float side = a.min.x + a.max.x < b.min.x + b.max.x ? -1 : 1;
                rb.transform.position += new Vector3(side * dx, 0, 0);
                if (v.x * side < 0) v.x = -v.x * rb.bounciness;
            }
            else
            {
                float side = a.min.y + a.max.y < b.min.y + b.max.y ? -1 : 1;
                rb.transform.position += new Vector3(0, side * dy, 0);
                if (v.y * side < 0) v.y = -v.y * rb.bounciness;
            }
            rb.velocity = v;
        }

        static void Report(List<Collider2D> all)
        {
            var now = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.body == null && b.body == null) || a.body == b.body || ignored.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (Overlap(a.Bounds, b.Bounds, trigger ? 0 : Skin)) now.Add((a, b));
                }
            var old = contacts.Where(p => p.a.on && p.b.on).ToList();
            contacts = now;
            foreach (var (a, b) in now.Except(old).ToList())
            {
                if (!a.on || !b.on) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Message(a.gameObject, "OnTriggerEnter2D", b);
                    Host.Message(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Host.Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Host.Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            // Only trigger exits are sent here, and no Stay messages exist, unlike Unity, which
            // also sends OnCollisionExit2D, OnCollisionStay2D and OnTriggerStay2D.
            foreach (var (a, b) in old.Except(now).Where(p => p.a.isTrigger || p.b.isTrigger).ToList())
            {
                Host.Message(a.gameObject, "OnTriggerExit2D", b);
                Host.Message(b.gameObject, "OnTriggerExit2D", a);
            }
        }
    }
}
