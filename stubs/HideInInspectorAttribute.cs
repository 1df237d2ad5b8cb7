/*
 * Stand-in for UnityEngine.HideInInspector: a field the inspector leaves out; there is no
 * inspector here.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
