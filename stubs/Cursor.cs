/*
 * Stand-in for UnityEngine.Cursor: whether the system pointer is shown.
 */
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible = true;
    }
}
