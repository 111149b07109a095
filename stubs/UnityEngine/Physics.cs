// Stand-in for the Unity engine (UnityEngine): rays, bounds and colliders (box, sphere, capsule)
// with real ray tests. No physics simulation; EngineHost sends the trigger overlaps.

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 originValue, directionValue;

        public Ray(Vector3 origin, Vector3 direction) { originValue = origin; directionValue = direction.normalized; }

        public Vector3 origin { get { return originValue; } }
        public Vector3 direction { get { return directionValue; } }
    }

    public struct Bounds
    {
        Vector3 centerValue, extentsValue;

        public Bounds(Vector3 center, Vector3 size) { centerValue = center; extentsValue = size * 0.5f; }

        public Vector3 min { get { return centerValue - extentsValue; } }
        public Vector3 max { get { return centerValue + extentsValue; } }

        public void SetMinMax(Vector3 min, Vector3 max) { extentsValue = (max - min) * 0.5f; centerValue = min + extentsValue; }
        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }

        public bool Intersects(Bounds b)
        {
            Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
            return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
        }
        public Vector3 ClosestPoint(Vector3 p) { return Vector3.Min(Vector3.Max(p, min), max); }

        // Ray/box slab test.
        public bool IntersectRay(Ray ray)
        {
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            float tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tEnter) tEnter = t1;
                if (t2 < tExit) tExit = t2;
                if (tEnter > tExit) return false;
            }
            return tExit >= 0f;
        }
    }

    public class Collider : Component
    {
        bool enabledValue = true;
        // A collider turned off forgets what it overlapped, so turned on again it enters anew.
        public bool enabled { get { return enabledValue; } set { enabledValue = value; if (!value) EngineHost.ForgetOverlaps(this); } }
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        internal Bounds WorldBoxBounds(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 half = size * 0.5f;
            var b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                b.Encapsulate(t.TransformPoint(center + corner));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds { get { return WorldBoxBounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
        }

        public override Bounds bounds
        {
            get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
        }
    }

    // The capsule's bounds are its enclosing box.
    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;   // 0 = x, 1 = y, 2 = z

        Vector3 BoxSize
        {
            get
            {
                var s = new Vector3(radius * 2f, radius * 2f, radius * 2f);
                s[direction] = Mathf.Max(height, radius * 2f);
                return s;
            }
        }

        /// <summary>
        /// For a rotated capsule this box is turned and then boxed again by WorldBoxBounds, so it
        /// comes out larger than Unity's bounds, which fit the rounded shape.
        /// </summary>
        public override Bounds bounds { get { return WorldBoxBounds(center, BoxSize); } }
    }
}
