/*
 * Stand-in for UnityEngine.Bounds: an axis-aligned box.
 */
namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; }

        public Vector3 size { get; }

        public Vector3 min => center - size / 2f;

        public Vector3 max => center + size / 2f;
    }
}
