/*
 * Stand-in for UnityEngine.ForceMode2D: a force over the next step, or an impulse at once.
 */
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }
}
