/*
 * Stand-in for UnityEngine.ContactFilter2D: the layer mask counts only when useLayerMask is set.
 */
namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public LayerMask layerMask;
        public bool useLayerMask;
    }
}
