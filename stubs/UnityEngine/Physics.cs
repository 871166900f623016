// Stand-in for Unity's physics: colliders (box, sphere, capsule, roughly as boxes in world space),
// trigger enter, stay and exit between enabled colliders whose volumes overlap (one of them a trigger),
// IgnoreCollision, and rigidbodies simply (velocity moves, forces push).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse, VelocityChange }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        internal virtual Vector3 HalfSize { get { return Vector3.one * 0.5f; } }
        internal Vector3 Min { get { return World(-1); } }
        internal Vector3 Max { get { return World(1); } }
        Vector3 World(int sign)
        {
            Vector3 s = transform.lossyScale, h = HalfSize;
            Vector3 half = new Vector3(Mathf.Abs(h.x * s.x), Mathf.Abs(h.y * s.y), Mathf.Abs(h.z * s.z));
            return transform.TransformPoint(center) + half * sign;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize { get { return size * 0.5f; } }
    }
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize { get { return Vector3.one * radius; } }
    }
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override Vector3 HalfSize
        {
            get
            {
                Vector3 h = Vector3.one * radius;
                h[direction] = Mathf.Max(radius, height / 2);
                return h;
            }
        }
    }

    public class Rigidbody : Component, IEngineTick
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public float mass = 1f, drag;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        void IEngineTick.Tick()
        {
            if (isKinematic || velocity.sqrMagnitude < 1e-8f) return;
            transform.position += velocity * Time.deltaTime;
            // Velocity always decays at a rate of at least 4 per second, and there is no gravity.
            // In Unity a drag of 0 keeps the speed, and gravity pulls by default.
            velocity *= Mathf.Clamp01(1 - Mathf.Max(drag, 4f) * Time.deltaTime);
        }
    }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore) { ignored.Add(Pair(a, b)); ignored.Add(Pair(b, a)); }
            else { ignored.Remove(Pair(a, b)); ignored.Remove(Pair(b, a)); }
        }
        static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b) { return new KeyValuePair<Collider, Collider>(a, b); }

        static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Simulate()
        {
            ignored.RemoveWhere(p => p.Key == null || p.Value == null);
            Collider[] all = EngineLoop.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // No Rigidbody is needed for trigger messages here. Unity sends them only when
                    // at least one of the two objects has a Rigidbody.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || ignored.Contains(Pair(a, b))) continue;
                    Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
                    if (amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z)
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? Pair(a, b) : Pair(b, a));
                }
            foreach (KeyValuePair<Collider, Collider> p in touching.ToArray())
                if (!now.Contains(p))
                {
                    touching.Remove(p);
                    if (Live(p.Key) && Live(p.Value)) Both(p, "OnTriggerExit");
                }
            foreach (KeyValuePair<Collider, Collider> p in now)
            {
                if (!Live(p.Key) || !Live(p.Value)) continue;
                Both(p, touching.Add(p) ? "OnTriggerEnter" : "OnTriggerStay");
            }
        }

        static void Both(KeyValuePair<Collider, Collider> p, string message)
        {
            Messages.Send(p.Key.gameObject, message, p.Value);
            if (Live(p.Key) && Live(p.Value)) Messages.Send(p.Value.gameObject, message, p.Key);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }
}
