// Stand-in for the Unity engine's physics (UnityEngine): plain circle/box overlaps and bodies stepped by the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal Vector2 Center => transform.position;
        /// <summary>Half extents of the world box, or (radius, radius) for a circle.</summary>
        internal abstract Vector2 Half { get; }
        internal abstract bool IsCircle { get; }

        internal Vector2 Closest(Vector2 p)
        {
            Vector2 c = Center, h = Half;
            if (!IsCircle) return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
            Vector2 d = p - c;
            return d.magnitude <= h.x ? p : c + d.normalized * h.x;
        }

        internal bool Contains(Vector2 p) => (Closest(p) - p).magnitude < 1e-5f;

        internal bool Overlaps(Collider2D o)
        {
            if (IsCircle) return (o.Closest(Center) - Center).magnitude < Half.x || o.Contains(Center);
            if (o.IsCircle) return o.Overlaps(this);
            Vector2 d = o.Center - Center, a = Half, b = o.Half;
            return Mathf.Abs(d.x) < a.x + b.x && Mathf.Abs(d.y) < a.y + b.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle => true;
        internal override Vector2 Half
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); return new Vector2(r, r); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override bool IsCircle => false;
        internal override Vector2 Half
        {
            // Scale is applied but the transform's rotation is not, so a rotated box stays
            // axis-aligned here, unlike Unity's.
            get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2; }
        }
    }

    public class Rigidbody2D : Component
    {
        [NonSerialized] public Vector2 velocity;
        public float gravityScale = 1f, drag;
        public RigidbodyConstraints2D constraints;
        bool kinematic;
        [NonSerialized] internal readonly List<Collider2D> blockers = new List<Collider2D>();
        [NonSerialized] Vector3 stepPos;
        [NonSerialized] bool awake = true;

        /// <summary>Turning kinematic drops the body's velocity.</summary>
        public bool isKinematic
        {
            get => kinematic;
            set { if (value && !kinematic) velocity = Vector2.zero; kinematic = value; }
        }

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
            set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
        }

        internal bool Dynamic => !kinematic;

        /// <summary>
        /// No mass here: Force mode adds force times the fixed FrameStep and Impulse adds the force
        /// as it is, while Unity divides both by the body's mass, so the two agree only at mass 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Host.FrameStep;

        /// <summary>True when the body neither moved (by physics or by scripts) nor had velocity since the last step.</summary>
        public bool IsSleeping() => !awake && transform.position == stepPos;

        internal void Integrate(float dt)
        {
            Vector3 before = transform.position;
            awake = before != stepPos;
            if (Dynamic && dt > 0)
            {
                velocity += new Vector2(0, -9.81f * gravityScale * dt);
                velocity /= 1 + drag * dt;
                if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
                if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
                foreach (var b in blockers) Block(b);
                transform.position = before + (Vector3)(velocity * dt);
            }
            awake |= velocity != Vector2.zero;
            stepPos = transform.position;
        }

        /// <summary>Stops the body moving into a solid collider: drops the velocity part that points at it.</summary>
        internal void Block(Collider2D other)
        {
            if (!other) return;
            Vector2 p = transform.position, d = other.Closest(p) - p;
            if (d.magnitude < 1e-5f) d = other.Center - p;
            d = d.normalized;
            float into = velocity.x * d.x + velocity.y * d.y;
            if (d == Vector2.zero) velocity = Vector2.zero;
            else if (into > 0) velocity -= d * into;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        static Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D, bool)>();
        static readonly HashSet<int> ignoredLayers = new HashSet<int>();

        /// <summary>Host: two layers whose colliders pass through each other, as the project's layer collision matrix says.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignoredLayers.Add(1 << layer1 | 1 << layer2);
            else ignoredLayers.Remove(1 << layer1 | 1 << layer2);
        }

        /// <summary>Enabled colliders on active objects, oldest first.</summary>
        internal static List<Collider2D> Colliders() => Engine.Components<Collider2D>().Where(c => c.Live).ToList();

        /// <summary>The collider under a point nearest the camera: smallest z, then the newest.</summary>
        internal static Collider2D Topmost(Vector2 p, int layerMask, Func<Collider2D, bool> filter = null)
        {
            Collider2D best = null;
            foreach (var c in Colliders())
                if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Contains(p) && (filter == null || filter(c))
                    && (best == null || c.transform.position.z <= best.transform.position.z)) best = c;
            return best;
        }

        /// <summary>
        /// Ignores layers and tests every live collider, while Unity's default mask leaves out the
        /// Ignore Raycast layer; CircleCastAll below does the same.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point) => Colliders().Where(c => c.Contains(point)).ToArray();

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders())
            {
                float t = Cast(origin, d, radius, c);
                if (t >= 0 && t <= distance) hits.Add(new RaycastHit2D { collider = c, distance = t });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>Distance along d at which a circle starting at o first touches c; 0 if touching at o, -1 if never.</summary>
        static float Cast(Vector2 o, Vector2 d, float r, Collider2D c)
        {
            if ((c.Closest(o) - o).magnitude < r || c.Contains(o)) return 0;
            Vector2 ctr = c.Center, h = c.Half;
            if (c.IsCircle) return CastCircle(o, d, ctr, h.x + r);
            float enter = 0, exit = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = (i == 0 ? ctr.x - h.x : ctr.y - h.y) - r, hi = lo + 2 * ((i == 0 ? h.x : h.y) + r);
                if (Mathf.Abs(di) < 1e-6f) { if (oi < lo || oi > hi) return -1; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            if (enter > exit) return -1;
            Vector2 p = o + d * enter;
            bool outX = Mathf.Abs(p.x - ctr.x) > h.x, outY = Mathf.Abs(p.y - ctr.y) > h.y;
            if (!outX || !outY) return enter;
            var corner = new Vector2(ctr.x + Math.Sign(p.x - ctr.x) * h.x, ctr.y + Math.Sign(p.y - ctr.y) * h.y);
            return CastCircle(o, d, corner, r);
        }

        static float CastCircle(Vector2 o, Vector2 d, Vector2 c, float r)
        {
            Vector2 m = o - c;
            float b = m.x * d.x + m.y * d.y, disc = b * b - (m.x * m.x + m.y * m.y - r * r);
            if (disc < 0 || d == Vector2.zero) return -1;
            float t = -b - Mathf.Sqrt(disc);
            return t < 0 ? -1 : t;
        }

        /// <summary>One physics step: moves the bodies, then sends the trigger and collision messages of the overlaps.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.Components<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy).ToList())
            {
                body.Integrate(dt);
                body.blockers.Clear();
            }
            var cols = Colliders();
            var bodies = cols.Select(c => c.attachedRigidbody).ToList();
            var boxes = cols.Select(c => (c: c.Center, h: c.Half)).ToList();
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null || ra == rb || ignoredLayers.Contains(1 << cols[i].gameObject.layer | 1 << cols[j].gameObject.layer)) continue;
                    Vector2 gap = boxes[i].c - boxes[j].c, reach = boxes[i].h + boxes[j].h;
                    if (Mathf.Abs(gap.x) >= reach.x || Mathf.Abs(gap.y) >= reach.y) continue;
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    if (!trigger && !(ra != null && ra.Dynamic || rb != null && rb.Dynamic) || !cols[i].Overlaps(cols[j])) continue;
                    now[(cols[i].GetInstanceID(), cols[j].GetInstanceID())] = (cols[i], cols[j], trigger);
                    if (trigger) continue;
                    if (ra != null && ra.Dynamic && (rb == null || !rb.Dynamic)) { ra.Block(cols[j]); ra.blockers.Add(cols[j]); }
                    if (rb != null && rb.Dynamic && (ra == null || !ra.Dynamic)) { rb.Block(cols[i]); rb.blockers.Add(cols[i]); }
                }
            var old = contacts;
            contacts = now;
            foreach (var p in old.Where(p => !now.ContainsKey(p.Key)).Select(p => p.Value).ToList())
                Notify(p.a, p.b, p.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", p.trigger);
            foreach (var p in now)
            {
                string stage = old.ContainsKey(p.Key) ? "Stay2D" : "Enter2D";
                // OnTriggerStay2D is never sent, so trigger pairs get only Enter and Exit here,
                // while Unity also sends Stay on each step the overlap lasts.
                if (!p.Value.trigger || stage == "Enter2D") Notify(p.Value.a, p.Value.b, (p.Value.trigger ? "OnTrigger" : "OnCollision") + stage, p.Value.trigger);
            }
        }

        static void Notify(Collider2D a, Collider2D b, string message, bool trigger)
        {
            Send(a, message, trigger ? b : new Collision2D { collider = b });
            Send(b, message, trigger ? a : new Collision2D { collider = a });
        }

        /// <summary>Sends to the scripts on the collider's object and, if elsewhere, on its body's object.</summary>
        static void Send(Collider2D c, string message, object arg)
        {
            if (!c || !c.gameObject.activeInHierarchy) return;
            GameObject bodyGo = c.attachedRigidbody?.gameObject;
            c.gameObject.SendMessage(message, arg);
            if (bodyGo != null && bodyGo != c.gameObject) bodyGo.SendMessage(message, arg);
        }

        internal static void ResetStatics()
        {
            contacts.Clear();
            ignoredLayers.Clear();
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        /// <summary>A ray along +z (from the orthographic camera) hits the 2D collider under its x,y nearest the camera.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            // Resolves against 2D colliders and ignores ray.direction, so every ray points along
            // +z; Unity's Physics.Raycast hits only 3D colliders and follows the ray's direction.
            float z0 = ray.origin.z;
            var c = Physics2D.Topmost(ray.origin, layerMask, x => x.transform.position.z >= z0 && x.transform.position.z - z0 <= maxDistance);
            hit = new RaycastHit { collider = c, distance = c != null ? c.transform.position.z - z0 : 0 };
            return c != null;
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only Default and UI are known until Register adds more, so NameToLayer gives -1 here for
        /// Unity's other built-in layers, such as Ignore Raycast.
        /// </summary>
        static readonly Dictionary<int, string> names = new Dictionary<int, string> { [0] = "Default", [5] = "UI" };
        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        /// <summary>Host: names a layer, as the project's tag and layer settings would.</summary>
        public static void Register(int layer, string name) => names[layer] = name;
        public static int NameToLayer(string name) => names.Where(p => p.Value == name).Select(p => p.Key).DefaultIfEmpty(-1).First();

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
    }
}
