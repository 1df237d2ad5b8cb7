/*
 * Stand-in for UnityEngine.Application: a built player, never the editor; Quit asks the host to stop.
 */
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;

        public static void Quit()
        {
            Engine.quitRequested = true;
        }
    }
}
