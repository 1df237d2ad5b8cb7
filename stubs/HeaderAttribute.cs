/*
 * Stand-in for UnityEngine.HeaderAttribute: an inspector heading; there is no inspector here.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
