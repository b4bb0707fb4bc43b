// Stand-in for the Unity engine: plain physics (boxes along the world axes), the camera's top-down rays and the navigation agent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) bounds => default;
        internal bool live => !destroyed && go.live;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size;
        internal override (Vector3, Vector3) bounds => (transform.position + center - size * 0.5f, transform.position + center + size * 0.5f);
    }

    // The box around its mesh's vertices.
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
        internal override (Vector3, Vector3) bounds => (transform.position + sharedMesh.vertices.Aggregate(Vector3.Min), transform.position + sharedMesh.vertices.Aggregate(Vector3.Max));
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
    }

    public class Rigidbody : Component
    {
        internal Vector3 velocity;

        // Mass 1, no gravity.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public enum ForceMode { Impulse }

    /// <summary>
    /// Carries no contact data, unlike Unity's Collision.
    /// </summary>
    public class Collision { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        internal float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static Collider hover;

        static List<Collider> colliders => Engine.objects.Where(o => o.live).SelectMany(o => o.components.OfType<Collider>()).ToList();

        // The nearest collider along the ray within the distance, triggers too; by default all layers but 2, "Ignore Raycast".
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~(1 << 2))
        {
            // A ray that starts inside a box hits it at distance 0 here, unlike Unity, where a ray
            // does not detect a collider its origin is inside.
            hitInfo = default;
            foreach (var c in colliders.Where(c => (layerMask >> c.gameObject.layer & 1) != 0))
            {
                var (min, max) = c.bounds;
                float near = 0, far = maxDistance;
                for (int a = 0; a < 3; a++)
                {
                    float o = ray.origin[a], d = ray.direction[a];
                    if (d == 0)
                    {
                        far = o < min[a] || o > max[a] ? -1 : far;
                        continue;
                    }
                    float t1 = (min[a] - o) / d, t2 = (max[a] - o) / d;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near <= far && (hitInfo.collider is null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c, distance = near };
                }
            }
            return hitInfo.collider is not null;
        }

        internal static void Reset()
        {
            contacts.Clear();
            hover = null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            var (amin, amax) = a.bounds;
            var (bmin, bmax) = b.bounds;
            return Enumerable.Range(0, 3).All(i => amin[i] <= bmax[i] && bmin[i] <= amax[i]);
        }

        static Rigidbody Body(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parent)
            {
                var body = t.gameObject.GetComponent<Rigidbody>();
                if (body is not null)
                {
                    return body;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends only enter and exit for triggers and only enter for collisions, unlike Unity:
        /// OnTriggerStay, OnCollisionStay and OnCollisionExit are never sent.
        /// </summary>
        static void Contact(Collider a, Collider b, bool begins)
        {
            if (a.isTrigger || b.isTrigger)
            {
                string message = begins ? "OnTriggerEnter" : "OnTriggerExit";
                Engine.Send(a.gameObject, message, b);
                Engine.Send(b.gameObject, message, a);
            }
            else if (begins)
            {
                Engine.Send(a.gameObject, "OnCollisionEnter", new Collision());
                Engine.Send(b.gameObject, "OnCollisionEnter", new Collision());
            }
        }

        // Movement, then contacts where a Rigidbody is on one side, then the mouse-over.
        internal static void Simulate()
        {
            foreach (var o in Engine.objects.Where(o => o.live).ToList())
            {
                var agent = o.GetComponent<NavMeshAgent>();
                if (agent is not null && agent.enabled)
                {
                    agent.Move();
                }
                var body = o.GetComponent<Rigidbody>();
                if (body is not null)
                {
                    o.transform.position += body.velocity * Time.deltaTime;
                }
            }

            var all = colliders;
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!ReferenceEquals(Body(a), Body(b)) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            Contact(a, b, true);
                        }
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live))
            {
                Contact(a, b, false);
            }
            contacts = now;

            var cam = Camera.main;
            var over = cam is not null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit) ? hit.collider : null;
            if (hover is not null && !ReferenceEquals(hover, over) && hover.live)
            {
                Engine.Send(hover.gameObject, "OnMouseExit");
            }
            hover = over;
            if (over is not null)
            {
                // OnMouseOver goes out with no OnMouseEnter before it, unlike Unity, which sends
                // OnMouseEnter on the first frame over a collider.
                Engine.Send(over.gameObject, "OnMouseOver");
            }
        }
    }

    // A top-down view, 1 pixel = 1 unit, with the screen's centre below the camera.
    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.live && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null && c.enabled);

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(ScreenToWorldPoint(pos), Vector3.down);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + position.x - Screen.width / 2f, c.y, c.z + position.y - Screen.height / 2f);
        }
    }
}

namespace UnityEngine.AI
{
    // Moves straight in x and z at speed, keeping its height, until within stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        public float speed, stoppingDistance;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            if (enabled)
            {
                destination = target;
            }
            return enabled;
        }

        internal void Move()
        {
            if (destination is not Vector3 d)
            {
                return;
            }
            var p = transform.position;
            var to = new Vector3(d.x - p.x, 0, d.z - p.z);
            float distance = to.magnitude, step = MathF.Min(speed * Time.deltaTime, distance - stoppingDistance);
            if (step > 0)
            {
                transform.position = step == distance ? new Vector3(d.x, p.y, d.z) : p + to * (step / distance);
            }
        }
    }
}
