/*
 * Stand-in for UnityEngine.Object: a destroyed object equals null and is false, and the static
 * Instantiate, Destroy, DontDestroyOnLoad and FindObjectOfType that every script inherits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object equals null and is false through Dead, which subclasses may widen.
    /// Instantiate of a GameObject clones the tree and re-points fields through the clone map. It
    /// then poses the copy before activating it. Destroy only queues the object with its due time
    /// in Engine.destroys.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead => destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.Dead;

        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        internal virtual Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)original.Copy();

        /// <summary>
        /// Copies the whole tree; fields of the copies that point into the original tree point at
        /// the matching copies. Awake runs once the copy stands at its pose, if it is active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Clone(null, map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy)
            {
                Engine.Activate(copy, true);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add((obj, Time.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform transform = (target as GameObject)?.transform ?? ((Component)target).transform;
            while (transform.parent != null)
            {
                transform = transform.parent;
            }
            transform.gameObject.dontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static Object FindObjectOfType(Type type) => FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
    }
}
