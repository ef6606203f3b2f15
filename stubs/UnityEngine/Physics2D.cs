// Stand-in for the Unity engine: plain 2D physics. Colliders are boxes scaled by the world scale,
// non-kinematic bodies move by their velocity, rays and lines hit those boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds2D
    {
        public Vector2 min;
        public Vector2 max;

        public bool Overlaps(Bounds2D other)
        {
            return min.x <= other.max.x && other.min.x <= max.x && min.y <= other.max.y && other.min.y <= max.y;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal abstract Vector2 halfSize { get; }

        /// <summary>
        /// The box in world space, as the smallest upright box around it.
        /// </summary>
        public Bounds2D bounds
        {
            get
            {
                var result = new Bounds2D { min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue) };
                Vector2 h = halfSize;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 corner = transform.TransformPoint(new Vector3(offset.x + (i % 2 == 0 ? -h.x : h.x), offset.y + (i < 2 ? -h.y : h.y), 0));
                    result.min = new Vector2(Math.Min(result.min.x, corner.x), Math.Min(result.min.y, corner.y));
                    result.max = new Vector2(Math.Max(result.max.x, corner.x), Math.Max(result.max.y, corner.y));
                }
                return result;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 halfSize { get { return size * 0.5f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 halfSize { get { return new Vector2(radius, radius); } }
    }

    /// <summary>
    /// A unit box.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
        internal override Vector2 halfSize { get { return new Vector2(0.5f, 0.5f); } }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float angularVelocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        internal static void Step()
        {
            var colliders = new List<Collider2D>();
            foreach (var obj in Player.objects.ToArray())
            {
                if (!obj.activeInHierarchy)
                {
                    continue;
                }
                foreach (var component in obj.components)
                {
                    var body = component as Rigidbody2D;
                    if (body != null && !body.isKinematic)
                    {
                        obj.transform.position += (Vector3)(body.velocity * Player.frameTime);
                    }
                    var collider = component as Collider2D;
                    if (collider != null && collider.enabled)
                    {
                        colliders.Add(collider);
                    }
                }
            }
            Player.Triggers(colliders);
        }

        /// <summary>
        /// The nearest collider along the ray from origin in that direction; a collider holding the
        /// origin is hit at once, as in Unity. No hit leaves collider null.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            List<RaycastHit2D> hits = Cast(origin, ((Vector3)direction).normalized, float.MaxValue);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>
        /// Every collider on the line from start to end, nearest first.
        /// </summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
        {
            Vector2 delta = end - start;
            float length = ((Vector3)delta).magnitude;
            return Cast(start, ((Vector3)delta).normalized, length).ToArray();
        }

        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float length)
        {
            var hits = new List<RaycastHit2D>();
            foreach (var obj in Player.objects)
            {
                if (!obj.activeInHierarchy)
                {
                    continue;
                }
                foreach (var component in obj.components)
                {
                    var collider = component as Collider2D;
                    float distance;
                    if (collider != null && collider.enabled && Enter(collider.bounds, origin, direction, out distance) && distance <= length)
                    {
                        hits.Add(new RaycastHit2D { collider = collider, distance = distance, point = origin + direction * distance });
                    }
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        /// <summary>
        /// Where the ray enters the box (0 when it starts inside), by the slab method.
        /// </summary>
        static bool Enter(Bounds2D box, Vector2 origin, Vector2 direction, out float distance)
        {
            double near = 0, far = double.MaxValue;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y };
            float[] min = { box.min.x, box.min.y }, max = { box.max.x, box.max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-9)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                double t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = (float)near;
            return near <= far;
        }
    }
}
