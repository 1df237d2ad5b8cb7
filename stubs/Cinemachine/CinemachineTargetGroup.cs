/*
 * Stand-in for Cinemachine's CinemachineTargetGroup: holds the weighted targets a camera frames.
 */
using System;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineTargetGroup : MonoBehaviour
    {
        public Target[] m_Targets = new Target[0];

        public int FindMember(Transform t) => Array.FindIndex(m_Targets, target => target.target == t);

        [Serializable]
        public struct Target
        {
            public Transform target;
            public float weight;
        }
    }
}
