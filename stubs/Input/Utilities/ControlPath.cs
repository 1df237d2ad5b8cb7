/*
 * Part of the Input System stand-in: turns a binding's control path, such as <Keyboard>/space or
 * <Mouse>/leftButton, into the key or button it names, and a composite part into its direction.
 */
using System;

namespace UnityEngine.Experimental.Input.Utilities
{
    public static class ControlPath
    {
        public static KeyCode ToKey(string path)
        {
            string control = path.Substring(path.IndexOf('/') + 1);
            return control == "leftButton" ? KeyCode.Mouse0 : control == "rightButton" ? KeyCode.Mouse1 : Enum.Parse<KeyCode>(control, true);
        }

        public static Vector2 Direction(string part)
        {
            return part switch
            {
                "up" => Vector2.up,
                "down" => Vector2.down,
                "left" => new Vector2(-1f, 0f),
                _ => Vector2.right
            };
        }
    }
}
