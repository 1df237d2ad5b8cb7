/*
 * Stand-in for Cinemachine's CinemachineBasicMultiChannelPerlin: holds the noise (shake) amplitude.
 */
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public float m_AmplitudeGain;
    }
}
