/*
 * Stand-in for UnityEngine.GameObject: a named object with a layer, a Transform and components,
 * active in the hierarchy only while it and all its parents are active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each object adds itself to Engine.objects when built or cloned. SetActive passes changes of
    /// activeInHierarchy to Engine.Activate. AddComponent wakes a new script at once unless the
    /// engine is loading. Clone copies the tree, recording each original-to-copy pair for
    /// Object.Instantiate.
    /// </summary>
    public sealed class GameObject : Object
    {
        public int layer;
        internal List<Component> components = new List<Component>();
        internal bool dontDestroy;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only whole names match here, unlike Unity, which reads a name containing a slash as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.Activate(this, !was);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// As the engine's serializer does, public fields of plain serializable classes start as new
        /// instances, so a script's UnityEvent is never null.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            foreach (FieldInfo field in componentType.GetFields())
            {
                Type type = field.FieldType;
                if (field.GetValue(component) == null && type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
            if (component is MonoBehaviour behaviour && activeInHierarchy && !Engine.loading)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)MemberwiseClone();
            map[this] = copy;
            copy.dontDestroy = false;
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                Component c = component.CloneFor(copy);
                map[component] = c;
                copy.components.Add(c);
            }
            copy.transform = (Transform)map[transform];
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            Engine.objects.Add(copy);
            foreach (Transform child in transform)
            {
                child.gameObject.Clone(copy.transform, map);
            }
            return copy;
        }
    }
}
