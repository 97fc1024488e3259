// Engine stand-in: 2-D physics queries over the active colliders' shapes; no simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Active(int layerMask)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (!go.isAsset && !go.destroyed && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                    foreach (Collider2D c in go.GetComponents<Collider2D>())
                        if (c.enabled)
                            yield return c;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D c in Active(layerMask))
                if (c.Overlaps(point, radius))
                    found.Add(c);
            return found.ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var hit = new RaycastHit2D();
            direction = direction.normalized;
            // Every active collider is tested, the Ignore Raycast layer included, whereas Unity's
            // Raycast by default leaves that layer out.
            foreach (Collider2D c in Active(-1))
            {
                float t = c.Cast(origin, direction);
                if (t >= 0f && t <= distance && (hit.collider == null || t < hit.distance))
                    hit = new RaycastHit2D { point = origin + direction * t, collider = c, distance = t };
            }
            return hit;
        }

        // With no simulation there is nothing to ignore.
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { }
    }
}
