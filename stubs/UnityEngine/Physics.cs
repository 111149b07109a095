// Stand-in for the Unity engine (UnityEngine): rays, bounds and colliders (box, sphere, capsule)
// with real ray tests. No physics simulation; EngineHost sends the trigger overlaps.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 originValue, directionValue;

        public Ray(Vector3 origin, Vector3 direction) { originValue = origin; directionValue = direction.normalized; }

        public Vector3 origin { get { return originValue; } set { originValue = value; } }
        public Vector3 direction { get { return directionValue; } set { directionValue = value.normalized; } }
        public Vector3 GetPoint(float distance) { return originValue + directionValue * distance; }
        public override string ToString() { return "Origin: " + originValue + ", Dir: " + directionValue; }
    }

    public struct RaycastHit
    {
        internal Collider colliderValue;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return colliderValue; } }
        public Transform transform { get { return colliderValue != null ? colliderValue.transform : null; } }
    }

    public struct Bounds
    {
        Vector3 centerValue, extentsValue;

        public Bounds(Vector3 center, Vector3 size) { centerValue = center; extentsValue = size * 0.5f; }

        public Vector3 center { get { return centerValue; } set { centerValue = value; } }
        public Vector3 size { get { return extentsValue * 2f; } set { extentsValue = value * 0.5f; } }
        public Vector3 extents { get { return extentsValue; } set { extentsValue = value; } }
        public Vector3 min { get { return centerValue - extentsValue; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return centerValue + extentsValue; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max) { extentsValue = (max - min) * 0.5f; centerValue = min + extentsValue; }
        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
        public void Expand(float amount) { extentsValue += new Vector3(amount, amount, amount) * 0.5f; }
        public void Expand(Vector3 amount) { extentsValue += amount * 0.5f; }

        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }
        public bool Intersects(Bounds b)
        {
            Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
            return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
        }
        public Vector3 ClosestPoint(Vector3 p) { return Vector3.Min(Vector3.Max(p, min), max); }
        public float SqrDistance(Vector3 p) { return (ClosestPoint(p) - p).sqrMagnitude; }

        public bool IntersectRay(Ray ray) { return IntersectRay(ray, out float _); }
        public bool IntersectRay(Ray ray, out float distance)
        {
            bool hit = Slab(ray.origin, ray.direction, min, max, out distance, out int _);
            if (hit && distance < 0f) distance = 0f;
            return hit;
        }

        // Ray/box slab test; distance is the entry parameter (negative when the origin is inside).
        internal static bool Slab(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, out float tEnter, out int axis)
        {
            tEnter = float.NegativeInfinity; axis = -1;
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
                if (t1 > tEnter) { tEnter = t1; axis = i; }
                if (t2 < tExit) tExit = t2;
                if (tEnter > tExit) return false;
            }
            return tExit >= 0f;
        }

        public override string ToString()
        {
            return "Center: " + centerValue + ", Extents: " + extentsValue;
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

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled || !gameObject.activeInHierarchy) return false;
            if (!RayTest(ray, out float distance, out Vector3 normal) || distance > maxDistance) return false;
            hitInfo.colliderValue = this;
            hitInfo.distance = distance;
            hitInfo.point = ray.GetPoint(distance);
            hitInfo.normal = normal;
            return true;
        }

        internal virtual bool RayTest(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            return false;
        }

        // Ray against a box given in this transform's local space (origin inside: no hit, as in Unity).
        internal bool LocalBoxRayTest(Ray ray, Vector3 center, Vector3 size, out float distance, out Vector3 normal)
        {
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformVector(ray.direction);
            Vector3 half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;
            normal = Vector3.zero;
            if (!Bounds.Slab(o, d, center - half, center + half, out distance, out int axis) || distance < 0f || axis < 0) return false;
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            Vector3 s = t.lossyScale;
            normal = (t.rotation * new Vector3(n.x / NonZero(s.x), n.y / NonZero(s.y), n.z / NonZero(s.z))).normalized;
            return true;
        }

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

        static float NonZero(float f) { return f == 0f ? 1f : f; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds { get { return WorldBoxBounds(center, size); } }

        internal override bool RayTest(Ray ray, out float distance, out Vector3 normal)
        {
            return LocalBoxRayTest(ray, center, size, out distance, out normal);
        }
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

        internal override bool RayTest(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), k = oc.sqrMagnitude - r * r;
            distance = 0f; normal = Vector3.zero;
            if (k <= 0f) return false;          // origin inside: no hit, as in Unity
            float disc = b * b - k;
            if (disc < 0f) return false;
            distance = -b - Mathf.Sqrt(disc);
            if (distance < 0f) return false;
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }

    // The ray test treats the capsule as its enclosing box.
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

        public override Bounds bounds { get { return WorldBoxBounds(center, BoxSize); } }

        internal override bool RayTest(Ray ray, out float distance, out Vector3 normal)
        {
            return LocalBoxRayTest(ray, center, BoxSize, out distance, out normal);
        }
    }
}
