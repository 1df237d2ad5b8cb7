/*
 * Stand-in for UnityEngine.Collision2D: what OnCollisionEnter2D is told of a new contact.
 */
namespace UnityEngine
{
    public class Collision2D
    {
        public Vector2 relativeVelocity;
    }
}
