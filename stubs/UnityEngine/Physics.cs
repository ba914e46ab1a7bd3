// A plain stand-in for the engine: colliders (every one a sphere), rigidbodies, raycasts, triggers, collisions and
// navigation agents that walk straight to their destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Mimics engine physics with every collider as a sphere. Cast intersects a ray with each
    /// usable collider's sphere, and Land casts down from above a body and lifts it onto whatever
    /// it sank into. Step moves non-kinematic rigidbodies, then pairs colliders by sphere overlap.
    /// It compares those pairs with the previous step's sets to send trigger enter, stay and exit
    /// messages and collision enter messages to awake, active components.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual float Radius => 0;
        internal bool Usable => enabled && Active;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;

        // Moves, then stands on the solid collider under it if it sank into it.
        public void Move(Vector3 motion)
        {
            if (!Usable) return;
            transform.position += motion;
            Physics.Land(transform, this, motion.magnitude);
        }
    }

    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true, isKinematic, detectCollisions = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime / mass;
        }

        /// <summary>
        /// The torque is ignored here, while Unity applies it to the body's angular velocity.
        /// </summary>
        public void AddTorque(Vector3 torque) { }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), touches = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // The nearest enabled collider of an active object along the ray; one the ray starts in is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            (hitInfo = Cast(origin, direction, maxDistance, null)).collider != null;

        static RaycastHit Cast(Vector3 o, Vector3 dir, double best, GameObject ignore)
        {
            var hit = new RaycastHit();
            double len = Math.Sqrt((double)dir.x * dir.x + (double)dir.y * dir.y + (double)dir.z * dir.z);
            double dx = dir.x / len, dy = dir.y / len, dz = dir.z / len;
            foreach (Component c in Engine.comps)
            {
                if (!(c is Collider k) || !k.Usable || (ignore != null && (k.go == ignore || k.isTrigger))) continue;
                Vector3 s = k.transform.position;
                double r = k.Radius, ox = (double)o.x - s.x, oy = (double)o.y - s.y, oz = (double)o.z - s.z;
                double b = ox * dx + oy * dy + oz * dz, q = ox * ox + oy * oy + oz * oz - r * r, disc = b * b - q;
                if (q <= 0 || b >= 0 || disc < 0) continue;
                double t = -b - Math.Sqrt(disc);
                if (t > best) continue;
                best = t;
                hit.collider = k;
                hit.distance = (float)t;
                hit.point = new Vector3((float)(o.x + dx * t), (float)(o.y + dy * t), (float)(o.z + dz * t));
            }
            return hit;
        }

        // Lifts the body to rest on the solid collider below it when it sank into it; true when it touches it.
        internal static bool Land(Transform t, Collider body, float travelled)
        {
            float r = body ? body.Radius : 0;
            Vector3 p = t.position;
            RaycastHit h = Cast(p + Vector3.up * (r + travelled), Vector3.down, double.PositiveInfinity, t.gameObject);
            if (h.collider == null || p.y - r > h.point.y + 1e-3f) return false;
            if (p.y - r < h.point.y) { p.y = h.point.y + r; t.position = p; }
            return true;
        }

        internal static void Agents()
        {
            foreach (Component c in Engine.comps.ToArray())
                if (c is NavMeshAgent a && a.live && a.hasPath && !a.isStopped)
                {
                    Vector3 p = a.transform.position, d = a.destination - p;
                    a.transform.position = Vector3.MoveTowards(p, a.destination, a.speed * Time.deltaTime);
                    // The agent turns instantly to face its destination here, while Unity's agents
                    // turn at a limited angular speed.
                    if (d.x != 0 || d.z != 0) a.transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
                }
        }

        // One physics step: bodies move and land, then trigger and collision messages.
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Component c in Engine.comps.ToArray())
                if (c is Rigidbody b && !b.isKinematic && b.Active)
                {
                    if (b.useGravity) b.velocity += new Vector3(0, -9.81f * dt, 0);
                    Vector3 move = b.velocity * dt;
                    b.transform.position += move;
                    Collider body = b.go.components.Find(k => k is Collider x && x.enabled) as Collider;
                    if (Land(b.transform, body, move.magnitude) && b.velocity.y <= 0)
                        b.velocity = new Vector3(b.velocity.x * 0.95f, 0, b.velocity.z * 0.95f);
                }
            var cols = new List<(Collider k, Rigidbody rb)>();
            foreach (Component c in Engine.comps)
                if (c is Collider k && k.Usable)
                {
                    Rigidbody rb = k.go.GetComponent<Rigidbody>();
                    if (rb == null || rb.detectCollisions) cols.Add((k, rb));
                }
            var nowT = new HashSet<(Collider, Collider)>();
            var nowC = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i].k, b = cols[j].k;
                    bool trig = a.isTrigger || b.isTrigger;
                    if (a.go == b.go || (!trig && cols[i].rb == null && cols[j].rb == null)) continue;
                    Vector3 p = a.transform.position, q = b.transform.position;
                    double dx = (double)p.x - q.x, dy = (double)p.y - q.y, dz = (double)p.z - q.z, r = a.Radius + b.Radius + 1e-3;
                    if (dx * dx + dy * dy + dz * dz <= r * r) (trig ? nowT : nowC).Add((a, b));
                }
            foreach (var p in nowT)
                if (p.Item1.Usable && p.Item2.Usable) Both(p, triggers.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", false);
            foreach (var p in triggers)
                if (!nowT.Contains(p) && p.Item1.Usable && p.Item2.Usable) Both(p, "OnTriggerExit", false);
            // Only OnCollisionEnter is sent here, while Unity also sends OnCollisionStay and
            // OnCollisionExit.
            foreach (var p in nowC)
                if (!touches.Contains(p) && p.Item1.Usable && p.Item2.Usable) Both(p, "OnCollisionEnter", true);
            triggers = nowT;
            touches = nowC;
        }

        static void Both((Collider, Collider) p, string message, bool collision)
        {
            Tell(p.Item1.go, message, collision ? new Collision { collider = p.Item2 } : p.Item2);
            Tell(p.Item2.go, message, collision ? new Collision { collider = p.Item1 } : p.Item1);
        }

        static void Tell(GameObject g, string message, object arg)
        {
            foreach (Component c in g.components.ToArray())
                if (c.awoken && c.Active) Engine.Send(c, message, arg);
        }
    }

    // Walks its object straight toward the destination at its speed while enabled and not stopped.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        internal bool hasPath;
        internal Vector3 destination;

        /// <summary>
        /// This stub does no path search and always returns true, while Unity plans over the
        /// NavMesh and can return false.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return hasPath = true; }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;
    }
}
