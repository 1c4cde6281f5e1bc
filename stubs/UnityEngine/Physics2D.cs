/*
 * Stand-in for the game engine's 2D physics (UnityEngine): bodies move by their velocity (Dynamic
 * ones under gravity too), colliders touch when their shapes overlap, and the objects that touch get
 * the trigger and collision messages. Two Dynamic bodies in a collision are pushed apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        RigidbodyType2D type;

        /// <summary>A Static body stands still.</summary>
        public RigidbodyType2D bodyType
        {
            get => type;
            set
            {
                type = value;
                if (value == RigidbodyType2D.Static) velocity = new Vector2(0, 0);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    static class Physics2D
    {
        /// <summary>The touching pairs of the last step; true for a trigger contact.</summary>
        internal static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Step(float dt)
        {
            var objects = Engine.Live().ToList();
            foreach (var rb in objects.SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity.y -= 9.81f * dt;
                if (rb.bodyType != RigidbodyType2D.Static)
                    rb.transform.position += new Vector3(rb.velocity.x * dt, rb.velocity.y * dt, 0);
            }
            var cols = objects.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var touching = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    var ra = a.GetComponent<Rigidbody2D>();
                    var rb = b.GetComponent<Rigidbody2D>();
                    if (a.gameObject == b.gameObject || ra == null && rb == null || !Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool da = ra?.bodyType == RigidbodyType2D.Dynamic, db = rb?.bodyType == RigidbodyType2D.Dynamic;
                    if (!trigger && !da && !db) continue;
                    // Only two Dynamic bodies are pushed apart. A Dynamic body touching a Static
                    // or Kinematic collider gets the collision messages but is neither moved nor
                    // stopped, unlike Unity, which keeps it out of the other collider.
                    if (!trigger && da && db) Push(a, b, ra, rb);
                    touching[(a, b)] = trigger;
                }
            // OnTriggerStay2D is never sent in this stub, unlike Unity, which sends it every step
            // while the trigger contact lasts.
            foreach (var p in touching)
            {
                var (a, b) = p.Key;
                bool was = contacts.ContainsKey((a, b)) || contacts.ContainsKey((b, a));
                if (!p.Value) Tell(a, b, was ? "OnCollisionStay2D" : "OnCollisionEnter2D", false);
                else if (!was) Tell(a, b, "OnTriggerEnter2D", true);
            }
            foreach (var p in contacts)
            {
                var (a, b) = p.Key;
                if (!touching.ContainsKey((a, b)) && !touching.ContainsKey((b, a)))
                    Tell(a, b, p.Value ? "OnTriggerExit2D" : "OnCollisionExit2D", p.Value);
            }
            contacts = touching;
        }

        /// <summary>Gives both sides the message, each with the other's collider or a Collision2D of it.</summary>
        static void Tell(Collider2D a, Collider2D b, string message, bool trigger)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self.gameObject.activeInHierarchy)
                    foreach (var m in self.gameObject.GetComponents<MonoBehaviour>())
                        Engine.Send(m, message, trigger ? other : new Collision2D { gameObject = other.gameObject });
        }

        static Vector2 Size(Collider2D c) =>
            c is BoxCollider2D b ? b.size : new Vector2(2 * ((CircleCollider2D)c).radius, 2 * ((CircleCollider2D)c).radius);

        static bool Overlap(Collider2D a, Collider2D b)
        {
            // Shapes are centred on the object's position in this stub, with no collider offset
            // and no scaling by the transform, unlike Unity, which applies both.
            Vector3 pa = a.transform.position, pb = b.transform.position;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return (pa.x - pb.x) * (pa.x - pb.x) + (pa.y - pb.y) * (pa.y - pb.y) < (ca.radius + cb.radius) * (ca.radius + cb.radius);
            if (a is CircleCollider2D c1) return CircleBox(pa, c1.radius, pb, Size(b));
            if (b is CircleCollider2D c2) return CircleBox(pb, c2.radius, pa, Size(a));
            Vector2 sa = Size(a), sb = Size(b);
            return Math.Abs(pa.x - pb.x) * 2 < sa.x + sb.x && Math.Abs(pa.y - pb.y) * 2 < sa.y + sb.y;
        }

        static bool CircleBox(Vector3 c, float r, Vector3 p, Vector2 s)
        {
            float dx = Math.Max(Math.Abs(c.x - p.x) - s.x / 2, 0), dy = Math.Max(Math.Abs(c.y - p.y) - s.y / 2, 0);
            return dx * dx + dy * dy < r * r;
        }

        /// <summary>Half the overlap each, along the axis where it is least; if they were closing in, both lose their velocity along it.</summary>
        static void Push(Collider2D a, Collider2D b, Rigidbody2D ra, Rigidbody2D rb)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector2 sa = Size(a), sb = Size(b);
            float ox = (sa.x + sb.x) / 2 - Math.Abs(pa.x - pb.x), oy = (sa.y + sb.y) / 2 - Math.Abs(pa.y - pb.y);
            var d = ox < oy
                ? new Vector3(pa.x < pb.x ? -ox / 2 : ox / 2, 0, 0)
                : new Vector3(0, pa.y < pb.y ? -oy / 2 : oy / 2, 0);
            a.transform.position = pa + d;
            b.transform.position = pb - d;
            if (ox < oy && (ra.velocity.x - rb.velocity.x) * (pb.x - pa.x) > 0) ra.velocity.x = rb.velocity.x = 0;
            if (ox >= oy && (ra.velocity.y - rb.velocity.y) * (pb.y - pa.y) > 0) ra.velocity.y = rb.velocity.y = 0;
        }
    }
}
