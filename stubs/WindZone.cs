/*
 * Stand-in for UnityEngine.WindZone: the wind that particles feel; nothing is drawn.
 */
namespace UnityEngine
{
    public class WindZone : Component
    {
    }
}
