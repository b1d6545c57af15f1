// Stand-in for the Unity 4 engine's 2D physics (UnityEngine.dll), only what the game's scripts rely on:
// box and circle colliders, trigger messages, OverlapPoint and rigidbodies under gravity.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics in one fixed step: rigidbodies move under gravity and forces,
    /// dynamic bodies are pushed out of solid colliders that have no body, and trigger pairs are
    /// compared with the previous step's set to send enter, stay and exit messages.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal Vector3 Center { get { return transform.TransformPoint(offset); } }
        public virtual Bounds bounds { get { return new Bounds(Center, Vector3.zero); } }
        public virtual bool OverlapPoint(Vector2 p) { return bounds.Contains(p); }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// An axis-aligned box of size times scale around the centre, ignoring rotation; Unity's
        /// bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(Center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        public override Bounds bounds { get { float d = WorldRadius * 2; return new Bounds(Center, new Vector3(d, d, 0)); } }
        public override bool OverlapPoint(Vector2 p) { return Vector2.Distance(p, Center) <= WorldRadius; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        bool sleeping;
        Vector2 pendingForce;
        internal Vector3 lastMove;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            sleeping = false;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else pendingForce += force;
        }
        public void Sleep() { sleeping = true; velocity = Vector2.zero; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }

        internal void Step(float dt)
        {
            lastMove = Vector3.zero;
            if (isKinematic || sleeping) return;
            velocity += (Physics2D.gravity * gravityScale + pendingForce / mass) * dt;
            pendingForce = Vector2.zero;
            lastMove = velocity * dt;
            transform.position += lastMove;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, ~0); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (Collider2D c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point)) return c;
            return null;
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D && ((Collider2D)c).Live) list.Add((Collider2D)c);
            return list;
        }

        /// <summary>Whether two shapes share area: shapes that only touch (to within float error) do not.</summary>
        static bool Touch(Collider2D a, Collider2D b)
        {
            const float slop = 0.001f;
            CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
            if (ca != null && cb != null)
                return Vector2.Distance(ca.Center, cb.Center) < (ca.bounds.extents.x + cb.bounds.extents.x) - slop;
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x < y.max.x - slop && x.max.x > y.min.x + slop && x.min.y < y.max.y - slop && x.max.y > y.min.y + slop;
        }

        /// <summary>One fixed step: moves the rigidbodies, then sends the trigger messages.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                {
                    Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                    if (rb != null) rb.Step(dt);
                }
            // Only a non-kinematic body's solid collider is pushed out of solid colliders without
            // a body; two bodies pass through each other, and no collision messages such as
            // OnCollisionEnter2D are sent, unlike Unity.
            List<Collider2D> cs = Colliders();
            foreach (Collider2D c in cs)
            {
                Rigidbody2D rb = c.attachedRigidbody;
                if (c.isTrigger || rb == null || rb.isKinematic) continue;
                foreach (Collider2D o in cs)
                    if (!o.isTrigger && o.attachedRigidbody == null && Touch(c, o)) Separate(c, o, rb);
            }
            HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < cs.Count; i++)
            {
                Rigidbody2D ri = cs[i].attachedRigidbody;
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Rigidbody2D rj = cs[j].attachedRigidbody;
                    if ((ri == null && rj == null) || ri == rj || !(cs[i].isTrigger || cs[j].isTrigger)) continue;
                    if (Touch(cs[i], cs[j])) now.Add(new KeyValuePair<Collider2D, Collider2D>(cs[i], cs[j]));
                }
            }
            foreach (KeyValuePair<Collider2D, Collider2D> p in now)
                Notify(p, contacts.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (KeyValuePair<Collider2D, Collider2D> p in contacts)
                if (!now.Contains(p) && !p.Key.destroyed && !p.Value.destroyed) Notify(p, "OnTriggerExit2D");
            contacts.Clear();
            foreach (KeyValuePair<Collider2D, Collider2D> p in now) contacts.Add(p);
        }

        /// <summary>A moving body stops against a solid collider with no body: on its top when it came from
        /// above, under it when it came from below, else against its nearer side.</summary>
        static void Separate(Collider2D c, Collider2D solid, Rigidbody2D rb)
        {
            Bounds a = c.bounds, b = solid.bounds;
            float right = b.max.x - a.min.x, left = a.max.x - b.min.x, up = b.max.y - a.min.y, down = a.max.y - b.min.y;
            const float skin = 0.01f;
            bool fromAbove = a.min.y - rb.lastMove.y >= b.max.y - skin, fromBelow = a.max.y - rb.lastMove.y <= b.min.y + skin;
            float push = fromAbove ? up : fromBelow ? down : Mathf.Min(right, left);
            Vector3 move;
            if (fromAbove) { move = new Vector3(0, up); if (rb.velocity.y < 0) rb.velocity.y = 0; }
            else if (fromBelow) { move = new Vector3(0, -down); if (rb.velocity.y > 0) rb.velocity.y = 0; }
            else if (push == right) { move = new Vector3(right, 0); if (rb.velocity.x < 0) rb.velocity.x = 0; }
            else { move = new Vector3(-left, 0); if (rb.velocity.x > 0) rb.velocity.x = 0; }
            rb.transform.position += move;
        }

        static void Notify(KeyValuePair<Collider2D, Collider2D> p, string message)
        {
            Tell(p.Key, p.Value, message);
            Tell(p.Value, p.Key, message);
        }
        static void Tell(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || other.destroyed) return;
            Engine.Send(self.gameObject, message, other);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.Send(rb.gameObject, message, other);
        }
    }
}
