/*
 * Stand-in for UnityEngine.ContactPoint2D: the normal points from the surface touched to the body.
 */
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 normal;
        public Collider2D collider;
        public Vector2 relativeVelocity;
    }
}
