/*
 * Stand-in for UnityEngine.Random.
 */
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * System.MathF.PI);
                return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * Mathf.Sqrt(Range(0f, 1f));
            }
        }

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive is never returned here, whereas Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
    }
}
