/*
 * Stand-in for UnityEngine.RaycastHit2D: true when the ray hit a collider.
 */
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Vector2 point;

        public Transform transform => collider ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }
}
