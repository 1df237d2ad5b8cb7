/*
 * Stand-in for UnityEngine.Space: whether a rotation axis is in world or local coordinates.
 */
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }
}
