// Stand-in for the Unity engine's colliders and physics queries: box/sphere overlap triggers and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        internal virtual float Reach { get { return 0; } }       // radius of a sphere holding the shape
        internal virtual Vector3 Centre { get { return transform.position; } }
        /// <summary>
        /// A collider that overrides neither Ray nor Overlap's box and sphere cases is never hit by
        /// Raycast and never overlaps anything here, while Unity tests every collider shape.
        /// </summary>
        internal virtual bool Ray(Vector3 origin, Vector3 dir, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
        internal Vector3[] Axes { get { Quaternion r = transform.rotation; return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward }; } }
        internal Vector3 Half
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f; }
        }
        internal float H(int i) { Vector3 h = Half; return i == 0 ? h.x : i == 1 ? h.y : h.z; }
        internal override float Reach { get { return Half.magnitude; } }
        public override Bounds bounds
        {
            get
            {
                Vector3[] a = Axes; Vector3 h = Half, e = Vector3.zero;
                for (int i = 0; i < 3; i++) { Vector3 v = a[i] * H(i); e += new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
                return new Bounds(Centre, e * 2);
            }
        }
        // Point of the box nearest to p.
        internal Vector3 Closest(Vector3 p)
        {
            Vector3 c = Centre, d = p - c, q = c;
            Vector3[] a = Axes;
            for (int i = 0; i < 3; i++) q += a[i] * Mathf.Clamp(Vector3.Dot(d, a[i]), -H(i), H(i));
            return q;
        }
        internal override bool Ray(Vector3 origin, Vector3 dir, out float distance)
        {
            Vector3 c = Centre; Vector3[] a = Axes;
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                double o = Vector3.Dot(origin - c, a[i]), d = Vector3.Dot(dir, a[i]), h = H(i);
                if (Math.Abs(d) < 1e-9) { if (Math.Abs(o) > h) return false; continue; }
                double t1 = (-h - o) / d, t2 = (h - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            distance = (float)tmin;
            return tmin >= 0;   // a ray starting inside does not hit
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
        internal float R { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override float Reach { get { return R; } }
        public override Bounds bounds { get { return new Bounds(Centre, Vector3.one * (2 * R)); } }
        internal override bool Ray(Vector3 origin, Vector3 dir, out float distance)
        {
            Vector3 oc = origin - Centre;
            float b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - R * R, disc = b * b - c;
            distance = 0;
            if (c < 0 || disc < 0) return false;
            distance = -b - (float)Math.Sqrt(disc);
            return distance >= 0;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class Physics
    {
        internal static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

        static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject g in Engine.scene)
                if (g.state == Engine.Alive && !g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.comps) if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0) return false;
            float best = maxDistance, d;
            bool hit = false;
            foreach (Collider c in Live())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Ray(origin, dir, out d) && d <= best)
                {
                    best = d; hit = true;
                    hitInfo = new RaycastHit { point = origin + dir * d, distance = d, collider = c };
                }
            return hit;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = a.Centre, cb = b.Centre;
            float reach = a.Reach + b.Reach;
            if ((ca - cb).sqrMagnitude > reach * reach) return false;
            if (a is SphereCollider && b is SphereCollider) return true;
            if (a is SphereCollider) { Collider t = a; a = b; b = t; }
            BoxCollider box = a as BoxCollider;
            if (box == null) return false;
            SphereCollider s = b as SphereCollider;
            if (s != null) { Vector3 p = s.Centre; return (box.Closest(p) - p).sqrMagnitude <= s.R * s.R; }
            BoxCollider other = b as BoxCollider;
            if (other == null) return false;
            // Separating axis test: the 3 + 3 face normals and their 9 cross products.
            Vector3[] A = box.Axes, B = other.Axes;
            List<Vector3> axes = new List<Vector3>(A);
            axes.AddRange(B);
            foreach (Vector3 u in A) foreach (Vector3 v in B) { Vector3 x = Vector3.Cross(u, v); if (x.sqrMagnitude > 1e-8f) axes.Add(x.normalized); }
            Vector3 t0 = other.Centre - box.Centre;
            foreach (Vector3 l in axes)
            {
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++) { ra += box.H(i) * Math.Abs(Vector3.Dot(A[i], l)); rb += other.H(i) * Math.Abs(Vector3.Dot(B[i], l)); }
                if (Math.Abs(Vector3.Dot(t0, l)) > ra + rb) return false;
            }
            return true;
        }

        // After LateUpdate: pairs on different roots that began or stopped overlapping get OnTriggerEnter/Exit.
        internal static void DetectTriggers()
        {
            List<Collider> cols = Live();
            List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
            // Every overlapping pair of enabled colliders on different roots counts here, whatever
            // isTrigger says and with no Rigidbody needed, while Unity sends trigger messages only
            // when at least one of the two is a trigger and a Rigidbody is involved.
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (!ReferenceEquals(cols[i].transform.root, cols[j].transform.root) && Overlap(cols[i], cols[j]))
                        now.Add(new KeyValuePair<Collider, Collider>(cols[i], cols[j]));
            HashSet<KeyValuePair<Collider, Collider>> before = new HashSet<KeyValuePair<Collider, Collider>>(touching), after = new HashSet<KeyValuePair<Collider, Collider>>(now);
            List<KeyValuePair<Collider, Collider>> old = touching;
            touching = now;
            foreach (KeyValuePair<Collider, Collider> p in now)
                if (!before.Contains(p)) { Tell(p.Key, "OnTriggerEnter", p.Value); Tell(p.Value, "OnTriggerEnter", p.Key); }
            foreach (KeyValuePair<Collider, Collider> p in old)
                if (!after.Contains(p)) { Tell(p.Key, "OnTriggerExit", p.Value); Tell(p.Value, "OnTriggerExit", p.Key); }
        }

        static void Tell(Collider self, string message, Collider other)
        {
            GameObject g = self.gameObject;
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour && c.awoken && !c.destroyed) Engine.Send(c, message, other);
        }
    }
}
