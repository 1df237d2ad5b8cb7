/*
 * Stand-in for UnityEngine.SpriteRenderer: keeps its tint; nothing is drawn.
 */
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color;
    }
}
