/*
 * Stand-in for UnityEngine.Input, the old input class, over the one keyboard and mouse whose
 * state the host sets in Engine.
 */
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition => Engine.mousePosition;

        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);

        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? Engine.frameScroll : 0f;
    }
}
