/*
 * Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute: a field's old name in saved
 * data. Nothing here reads saved data; the scripts import its namespace.
 */
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
            this.oldName = oldName;
        }

        public string oldName { get; }
    }
}
