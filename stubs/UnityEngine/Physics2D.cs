// Stand-in for the Unity engine, which can't be had here: 2D physics with axis-aligned boxes only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum ForceMode2D
{
    Force,
    Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;

    public Vector2 position
    {
        get { return transform.position; }
        set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }

    /// <summary>
    /// Mass is 1, so an impulse is a change of velocity.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode)
    {
        velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 offset;
    public Vector2 size = new Vector2(1, 1);

    internal Vector2 center => (Vector2)transform.position + offset;
}

/// <summary>
/// Makes its collider one-way: it holds bodies from above while rotationalOffset is 0.
/// </summary>
public class PlatformEffector2D : Behaviour
{
    public float rotationalOffset;
}

public class Collision2D
{
    public Collider2D collider;
    public GameObject gameObject => collider.gameObject;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public struct LayerMask
{
    int mask;

    public static implicit operator int(LayerMask layerMask) => layerMask.mask;
    public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
}

public static class Physics2D
{
    const float overlapSlop = 0.001f;
    const float touchDistance = 0.01f;
    const float gravity = 9.81f;

    /// <summary>
    /// Pairs that touched (solid) or overlapped (trigger) after the last step, so that enter
    /// comes once and exit when they part.
    /// </summary>
    internal static HashSet<(BoxCollider2D a, BoxCollider2D b)> contacts = new();

    public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
    {
        return Colliders(layerMask).Where(c => Overlaps(Overlap(point, size, c))).ToArray();
    }

    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
    {
        // A point box gives minus the distance from the point to the box on each axis.
        return Colliders(layerMask).FirstOrDefault(c =>
        {
            Vector2 inside = Overlap(point, Vector2.zero, c);
            float dx = Math.Min(inside.x, 0), dy = Math.Min(inside.y, 0);
            return dx * dx + dy * dy <= radius * radius;
        });
    }

    /// <summary>
    /// The nearest collider along the ray, one that the ray starts in included.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        var hit = new RaycastHit2D();
        float nearest = distance;
        foreach (var c in Colliders(layerMask))
        {
            float enter = 0, exit = distance;
            if (Slab(origin.x, direction.x, c.center.x, c.size.x, ref enter, ref exit)
                && Slab(origin.y, direction.y, c.center.y, c.size.y, ref enter, ref exit)
                && enter <= nearest)
            {
                nearest = enter;
                hit.collider = c;
            }
        }
        return hit;
    }

    /// <summary>
    /// Narrows [enter, exit] to where the ray is inside the box on one axis; false when it never is.
    /// </summary>
    static bool Slab(float origin, float direction, float center, float size, ref float enter, ref float exit)
    {
        float low = center - size / 2, high = center + size / 2;
        if (direction == 0)
        {
            return origin >= low && origin <= high;
        }
        float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
        enter = Math.Max(enter, Math.Min(t1, t2));
        exit = Math.Min(exit, Math.Max(t1, t2));
        return enter <= exit;
    }

    static IEnumerable<BoxCollider2D> Colliders(int layerMask = -1)
    {
        return Host.objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0)
            .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled);
    }

    /// <summary>
    /// How far a box goes into a collider on x and on y; below zero they are that far apart.
    /// </summary>
    static Vector2 Overlap(Vector2 center, Vector2 size, BoxCollider2D c)
    {
        return new Vector2((size.x + c.size.x) / 2 - Math.Abs(center.x - c.center.x), (size.y + c.size.y) / 2 - Math.Abs(center.y - c.center.y));
    }

    static bool Overlaps(Vector2 overlap) => overlap.x > overlapSlop && overlap.y > overlapSlop;

    /// <summary>
    /// Moves the bodies, then parts the solid pairs and sends the collision and trigger messages.
    /// </summary>
    internal static void Step()
    {
        float dt = Time.deltaTime;
        var yBefore = new Dictionary<Rigidbody2D, float>();
        foreach (var body in Host.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
        {
            yBefore[body] = body.position.y;
            body.velocity.y -= gravity * body.gravityScale * dt;
            body.position += body.velocity * dt;
        }

        var colliders = Colliders().ToList();
        var now = new HashSet<(BoxCollider2D a, BoxCollider2D b)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                var a = colliders[i];
                var b = colliders[j];
                var bodyA = a.GetComponent<Rigidbody2D>();
                var bodyB = b.GetComponent<Rigidbody2D>();
                if (a.gameObject == b.gameObject || bodyA == null && bodyB == null)
                {
                    continue;
                }
                Vector2 overlap = Overlap(a.center, a.size, b);
                if (a.isTrigger || b.isTrigger)
                {
                    if (Overlaps(overlap) && now.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        a.gameObject.Receive("OnTriggerEnter2D", b);
                        b.gameObject.Receive("OnTriggerEnter2D", a);
                    }
                    continue;
                }

                bool alongX = overlap.x < overlap.y;
                var effector = a.GetComponent<PlatformEffector2D>() ?? b.GetComponent<PlatformEffector2D>();
                if (effector != null)
                {
                    // Holds only a body whose bottom was on or above the platform's top before the step.
                    var (platform, other) = effector.gameObject == a.gameObject ? (a, b) : (b, a);
                    float bottomBefore = yBefore[other.GetComponent<Rigidbody2D>()] + other.offset.y - other.size.y / 2;
                    if (effector.rotationalOffset != 0 || bottomBefore < platform.center.y + platform.size.y / 2 - overlapSlop)
                    {
                        continue;
                    }
                    alongX = false;
                }

                // Bodies in touch are set exactly against each other, so a message sees them stopped.
                bool touching = overlap.x > overlapSlop && overlap.y >= -touchDistance || overlap.y > overlapSlop && overlap.x >= -touchDistance;
                if (!touching)
                {
                    continue;
                }
                float share = bodyA != null && bodyB != null ? 0.5f : 1;
                Push(bodyA, a.center - (Vector3)b.center, overlap, alongX, share);
                Push(bodyB, b.center - (Vector3)a.center, overlap, alongX, share);
                if (now.Add((a, b)) && !contacts.Contains((a, b)))
                {
                    a.gameObject.Receive("OnCollisionEnter2D", new Collision2D { collider = b });
                    b.gameObject.Receive("OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && !p.a.isTrigger && !p.b.isTrigger))
        {
            a.gameObject.Receive("OnCollisionExit2D", new Collision2D { collider = b });
            b.gameObject.Receive("OnCollisionExit2D", new Collision2D { collider = a });
        }
        contacts = now;
    }

    /// <summary>
    /// Moves a body along one axis to just touch the other box and stops its velocity into it;
    /// a body pushed up onto something also loses its x velocity (friction).
    /// </summary>
    static void Push(Rigidbody2D body, Vector3 away, Vector2 overlap, bool alongX, float share)
    {
        if (body == null)
        {
            return;
        }
        float sign = (alongX ? away.x : away.y) >= 0 ? 1 : -1;
        if (alongX)
        {
            body.position += new Vector2(sign * overlap.x * share, 0);
            body.velocity.x = body.velocity.x * sign < 0 ? 0 : body.velocity.x;
        }
        else
        {
            body.position += new Vector2(0, sign * overlap.y * share);
            body.velocity.y = body.velocity.y * sign < 0 ? 0 : body.velocity.y;
            body.velocity.x = sign > 0 ? 0 : body.velocity.x;
        }
    }
}
