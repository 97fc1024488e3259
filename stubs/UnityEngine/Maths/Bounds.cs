// Engine stand-in: a plain axis-aligned box (centre and extents).
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size / 2f;
        }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }

        /// <summary>
        /// Read-only here, unlike Unity, where size can be set.
        /// </summary>
        public Vector3 size { get { return extents * 2f; } }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public void Encapsulate(Bounds other)
        {
            Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
            lo = new Vector3(Math.Min(lo.x, olo.x), Math.Min(lo.y, olo.y), Math.Min(lo.z, olo.z));
            hi = new Vector3(Math.Max(hi.x, ohi.x), Math.Max(hi.y, ohi.y), Math.Max(hi.z, ohi.z));
            center = (lo + hi) / 2f;
            extents = (hi - lo) / 2f;
        }
    }
}
