/*
 * Stand-in for UnityEngine.SpaceAttribute: an inspector gap; there is no inspector here.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
    }
}
