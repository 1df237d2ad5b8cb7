/*
 * Stand-in for UnityEngine.RangeAttribute: an inspector slider's range; there is no inspector here.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
