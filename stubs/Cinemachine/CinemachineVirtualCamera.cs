/*
 * Stand-in for Cinemachine's CinemachineVirtualCamera: holds the lens the scripts set; its
 * pipeline parts are components on the same object. Nothing moves a real camera.
 */
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens;

        public T GetCinemachineComponent<T>() where T : Component => GetComponent<T>();
    }
}
