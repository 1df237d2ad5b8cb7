/*
 * Stand-in for UnityEngine.RectTransformUtility: a screen point in a UI rectangle's own
 * coordinates, seen through the given camera.
 */
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(cam ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint);
            return true;
        }
    }
}
