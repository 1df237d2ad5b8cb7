/*
 * Stand-in for UnityEngine.RectTransform: a UI element's Transform with its size.
 */
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
