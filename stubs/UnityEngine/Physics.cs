// Stand-in for the Unity engine (not Unity's code): plain physics. A Rigidbody moves by its velocity
// (no gravity); its collider is tested against every other enabled collider of active objects as
// axis-aligned boxes and spheres, and the begin and end of an overlap send OnTriggerEnter and
// OnTriggerExit, or OnCollisionEnter when neither collider is a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal HashSet<Collider> touching = new HashSet<Collider>();
        internal override void OnCopied() { touching = new HashSet<Collider>(); }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        internal bool Live { get { return enabled && !IsDead && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
    public class SphereCollider : Collider { public float radius = 0.5f; }

    public class Collision
    {
        public Collider collider;
    }

    internal static class Physics
    {
        internal static void Step(float dt)
        {
            List<Collider> all = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in PlayerLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.Live) all.Add(col);
                    if (c is Rigidbody rb) bodies.Add(rb);
                }
            }
            foreach (Rigidbody rb in bodies)
            {
                // Bodies keep moving through solid colliders here; contacts only send messages,
                // unlike Unity, which stops or pushes them apart.
                rb.transform.position += rb.velocity * dt;
                Collider own = rb.GetComponent<Collider>();
                HashSet<Collider> now = new HashSet<Collider>();
                if (own != null && own.Live)
                    foreach (Collider other in all)
                        if (other.gameObject != rb.gameObject && Overlap(own, other)) now.Add(other);
                foreach (Collider other in now)
                    if (!rb.touching.Contains(other)) Contact(own, other, "Enter");
                foreach (Collider other in rb.touching)
                    if (!now.Contains(other) && own != null && own.Live && other.Live) Contact(own, other, "Exit");
                rb.touching = now;
            }
        }

        static void Contact(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b);
                b.gameObject.SendMessage("OnTrigger" + phase, a);
            }
            else if (phase == "Enter")
            {
                a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
                b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Length(a.transform.position - b.transform.position) < Radius(sa) + Radius(sb);
            if (a is SphereCollider s && b is BoxCollider box) return SphereBox(s, box);
            if (b is SphereCollider s2 && a is BoxCollider box2) return SphereBox(s2, box2);
            Vector3 d = a.transform.position - b.transform.position, ha = Half((BoxCollider)a), hb = Half((BoxCollider)b);
            return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y && Math.Abs(d.z) < ha.z + hb.z;
        }

        static bool SphereBox(SphereCollider s, BoxCollider b)
        {
            Vector3 c = s.transform.position, p = b.transform.position, h = Half(b);
            Vector3 nearest = new Vector3(Math.Clamp(c.x, p.x - h.x, p.x + h.x), Math.Clamp(c.y, p.y - h.y, p.y + h.y), Math.Clamp(c.z, p.z - h.z, p.z + h.z));
            return Length(c - nearest) < Radius(s);
        }

        static Vector3 Half(BoxCollider b)
        {
            // Only the collider's own localScale is used, not the scale of its parents, as Unity's
            // world scale would be.
            Vector3 s = b.transform.localScale;
            return new Vector3(Math.Abs(b.size.x * s.x) / 2, Math.Abs(b.size.y * s.y) / 2, Math.Abs(b.size.z * s.z) / 2);
        }

        static float Radius(SphereCollider s)
        {
            Vector3 k = s.transform.localScale;
            return s.radius * Math.Max(Math.Abs(k.x), Math.Max(Math.Abs(k.y), Math.Abs(k.z)));
        }

        static float Length(Vector3 v) { return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); }
    }
}
