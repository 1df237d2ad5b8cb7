/*
 * Stand-in for UnityEngine.Camera: an orthographic camera over a fixed screen of pixelWidth by
 * pixelHeight; nothing is drawn.
 */
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int pixelWidth = 1600;
        public int pixelHeight = 900;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / pixelHeight;
            return transform.position + new Vector3((position.x - pixelWidth / 2f) * unitsPerPixel, (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
        }
    }
}
