// Stand-in for the Unity engine: 2D physics with plain gravity and contacts, enough for balls
// dropped into a box to settle on its floor and on each other, and a raycast at a point.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
        public virtual bool OverlapPoint(Vector2 p) { return false; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        public override bool OverlapPoint(Vector2 p) { return Vector2.Distance(p, Center) <= WorldRadius; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal Vector2 Half { get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2); } }
        public override bool OverlapPoint(Vector2 p)
        {
            Vector2 c = Center, h = Half;
            return Mathf.Abs(p.x - c.x) <= h.x && Mathf.Abs(p.y - c.y) <= h.y;
        }
    }

    public class Rigidbody2D : Component
    {
        Vector2 v;
        RigidbodyType2D type = RigidbodyType2D.Dynamic;
        /// <summary>As in Unity, a static body has no velocity: it is dropped when a body turns static and not taken then.</summary>
        public Vector2 velocity { get { return v; } set { if (type != RigidbodyType2D.Static) v = value; } }
        public float angularVelocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType { get { return type; } set { type = value; if (value == RigidbodyType2D.Static) v = Vector2.zero; } }
        internal bool sleeping;
        public void Sleep() { sleeping = true; }
        public void WakeUp() { sleeping = false; }
        internal bool Moves { get { return bodyType == RigidbodyType2D.Dynamic && !sleeping; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static IEnumerable<Collider2D> Colliders() { return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled); }

        /// <summary>The collider at the ray's origin; the game casts zero-length rays at the touch point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, 0f); }
        /// <summary>
        /// Points are sampled every 0.05 units along the ray instead of testing exact intersection,
        /// so a collider thinner than a step can be missed, and where several colliders hold one
        /// point a circle is taken before a box, whereas Unity returns the first collider the ray
        /// meets.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var dir = direction.normalized;
            for (float d = 0; ; d += 0.05f)
            {
                Vector2 p = origin + dir * d;
                var hit = Colliders().Where(c => c.OverlapPoint(p)).OrderBy(c => c is BoxCollider2D ? 1 : 0).FirstOrDefault();
                if (hit != null) return new RaycastHit2D { collider = hit, point = p };
                if (d >= distance || dir == Vector2.zero) return new RaycastHit2D();
            }
        }

        /// <summary>
        /// Only circle colliders on dynamic, awake bodies move, boxes act only as fixed walls, mass
        /// and angularVelocity play no part and bodies never go to sleep on their own, unlike
        /// Unity's solver.
        /// </summary>
        internal static void Simulate(float dt)
        {
            var circles = Colliders().OfType<CircleCollider2D>().Where(c => !c.isTrigger).ToArray();
            if (circles.Length == 0) return;
            var boxes = Colliders().OfType<BoxCollider2D>().Where(c => !c.isTrigger).ToArray();
            foreach (var c in circles)
            {
                var rb = c.GetComponent<Rigidbody2D>();
                if (rb == null || !rb.Moves) continue;
                rb.velocity += gravity * rb.gravityScale * dt;
                rb.velocity *= 0.995f;
                c.transform.position += (Vector3)(rb.velocity * dt);
            }
            for (int iter = 0; iter < 4; iter++)
            {
                for (int i = 0; i < circles.Length; i++)
                {
                    var a = circles[i];
                    var ra = a.GetComponent<Rigidbody2D>();
                    bool am = ra != null && ra.Moves;
                    for (int j = i + 1; j < circles.Length; j++)
                    {
                        var b = circles[j];
                        var rbb = b.GetComponent<Rigidbody2D>();
                        bool bm = rbb != null && rbb.Moves;
                        if (!am && !bm) continue;
                        Vector2 d = b.Center - a.Center;
                        float dist = d.magnitude, min = a.WorldRadius + b.WorldRadius;
                        if (dist >= min) continue;
                        Vector2 n = dist > 1e-5f ? d / dist : Vector2.up;
                        float push = min - dist;
                        float wa = am ? (bm ? 0.5f : 1f) : 0f, wb = bm ? (am ? 0.5f : 1f) : 0f;
                        a.transform.position -= (Vector3)(n * push * wa);
                        b.transform.position += (Vector3)(n * push * wb);
                        if (am) Dampen(ra, -n);
                        if (bm) Dampen(rbb, n);
                    }
                    if (!am) continue;
                    foreach (var box in boxes)
                    {
                        var brb = box.GetComponent<Rigidbody2D>();
                        if (brb != null && brb.Moves) continue;
                        Vector2 c = box.Center, h = box.Half, p = a.Center;
                        Vector2 q = new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
                        Vector2 d = p - q;
                        float dist = d.magnitude, r = a.WorldRadius;
                        if (dist >= r) continue;
                        Vector2 n = dist > 1e-5f ? d / dist : (p.y >= c.y ? Vector2.up : Vector2.down);
                        a.transform.position += (Vector3)(n * (r - dist));
                        Dampen(ra, n);
                    }
                }
            }
        }
        // Removes the velocity into a contact, with a little friction, so that bodies come to rest.
        static void Dampen(Rigidbody2D rb, Vector2 n)
        {
            float into = Vector2.Dot(rb.velocity, n);
            if (into < 0) rb.velocity -= n * into;
            rb.velocity *= 0.9f;
        }
    }
}
