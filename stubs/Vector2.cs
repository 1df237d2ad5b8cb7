/*
 * Stand-in for UnityEngine.Vector2.
 */
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public static Vector2 up => new Vector2(0f, 1f);

        public static Vector2 down => new Vector2(0f, -1f);

        public static Vector2 right => new Vector2(1f, 0f);

        /// <summary>
        /// Any index other than 0 gives y here, whereas Unity throws for an index outside 0 and 1.
        /// </summary>
        public float this[int index] => index == 0 ? x : y;

        public float magnitude => Mathf.Sqrt(x * x + y * y);

        public Vector2 normalized => ((Vector3)this).normalized;

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:F2}, {y:F2})";
    }
}
