/*
 * Stand-in for UnityEngine.PhysicsMaterial2D: a surface a body can carry; the plain physics here
 * has no friction or bounce to read from it.
 */
namespace UnityEngine
{
    public class PhysicsMaterial2D : Object
    {
    }
}
