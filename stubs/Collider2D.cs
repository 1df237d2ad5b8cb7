/*
 * Stand-in for UnityEngine.Collider2D: a solid or trigger shape that belongs to the nearest body
 * on its object or above it.
 */
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
}
