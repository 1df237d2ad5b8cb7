/*
 * Stand-in for UnityEngine.UI.Image: a UI picture whose place and size live in its RectTransform;
 * nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }
}
