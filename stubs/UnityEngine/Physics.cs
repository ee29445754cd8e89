// Stand-in for the Unity engine's 2D physics: gravity on rigidbodies, overlap messages and line
// casts. Shapes are taken as axis-aligned boxes, rotation ignored; nothing bounces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 Extents { get; }
        internal Vector2 Min => (Vector2)transform.position + offset - Extents;
        internal Vector2 Max => (Vector2)transform.position + offset + Extents;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents => new Vector2(radius, radius);
    }

    // host: the pipes' colliders.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents => size * 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The nearest collider that the segment crosses. Triggers are not hit, as with the project
        // setting "Queries Hit Triggers" off: a coin's cast would otherwise find its own trigger.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D collider in Colliders().Where(c => !c.isTrigger))
            {
                float enter = 0, exit = 1;
                if (Clip(start.x, end.x - start.x, collider.Min.x, collider.Max.x, ref enter, ref exit)
                    && Clip(start.y, end.y - start.y, collider.Min.y, collider.Max.y, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        // Narrows the part [enter, exit] of the segment that lies within min to max on one axis.
        private static bool Clip(float start, float length, float min, float max, ref float enter, ref float exit)
        {
            if (length == 0)
                return start >= min && start <= max;
            float near = (min - start) / length, far = (max - start) / length;
            enter = System.Math.Max(enter, System.Math.Min(near, far));
            exit = System.Math.Min(exit, System.Math.Max(near, far));
            return enter <= exit;
        }

        private static List<Collider2D> Colliders() => Engine.Active().SelectMany(o => o.GetComponents<Collider2D>()).ToList();

        // Moves the rigidbodies, then tells both objects of each pair that begins to overlap.
        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.Active().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity = body.velocity + Vector2.down * (9.81f * body.gravityScale * Time.deltaTime);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            }

            List<Collider2D> colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        || a.Min.x >= b.Max.x || b.Min.x >= a.Max.x || a.Min.y >= b.Max.y || b.Min.y >= a.Max.y)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }
    }
}
