/*
 * Stand-in for UnityEngine.Gizmos: keeps what was drawn, as (shape, colour, point, size).
 */
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each Draw call only appends its shape and the current color to drawn; nothing is rendered.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(string shape, Color color, Vector3 a, Vector3 b)> drawn = new List<(string, Color, Vector3, Vector3)>();

        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add(("line", color, from, to));

        public static void DrawCube(Vector3 center, Vector3 size) => drawn.Add(("cube", color, center, size));

        public static void DrawSphere(Vector3 center, float radius) => drawn.Add(("sphere", color, center, Vector3.one * radius));
    }
}
