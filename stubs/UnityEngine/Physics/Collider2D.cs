// Engine stand-in: 2-D collider shapes for the physics queries; contacts are the host's, not simulated.
using System;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
        public int touchingLayers;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        /// <summary>
        /// In this stub the result comes only from the touchingLayers field as set; Unity computes
        /// it from the colliders this one is touching.
        /// </summary>
        public bool IsTouchingLayers(int layerMask = -1)
        {
            return (touchingLayers & layerMask) != 0;
        }

        internal Vector2 centre { get { return transform.position; } }

        internal abstract bool Overlaps(Vector2 point, float radius);

        internal abstract float Cast(Vector2 origin, Vector2 direction);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override bool Overlaps(Vector2 point, float r)
        {
            return (point - centre).magnitude <= worldRadius + r;
        }

        internal override float Cast(Vector2 origin, Vector2 direction)
        {
            Vector2 m = origin - centre;
            float r = worldRadius, b = Vector2.Dot(m, direction);
            if (m.magnitude <= r)
                return 0f;
            Vector2 side = m - direction * b;
            float disc = r * r - Vector2.Dot(side, side);
            if (b > 0f || disc < 0f)
                return -1f;
            return -b - Mathf.Sqrt(disc);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Boxes here stay axis-aligned whatever the transform's rotation, unlike Unity, whose box
        /// turns with its object.
        /// </summary>
        Vector2 half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2f;
            }
        }

        internal override bool Overlaps(Vector2 point, float r)
        {
            Vector2 c = centre, h = half;
            var nearest = new Vector2(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y));
            return (point - nearest).magnitude <= r;
        }

        internal override float Cast(Vector2 origin, Vector2 direction)
        {
            Vector2 lo = centre - half, hi = centre + half;
            float near = 0f, far = float.PositiveInfinity;
            if (!Slab(origin.x, direction.x, lo.x, hi.x, ref near, ref far) || !Slab(origin.y, direction.y, lo.y, hi.y, ref near, ref far))
                return -1f;
            return near;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0f)
                return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
    }

    public class Collision2D
    {
        public Vector2 relativeVelocity;
        public Collider2D collider;
    }
}
