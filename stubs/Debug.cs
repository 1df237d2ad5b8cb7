/*
 * Stand-in for UnityEngine.Debug: errors go to standard error.
 */
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
