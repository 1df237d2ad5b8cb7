/*
 * Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled; a script
 * hears OnEnable and OnDisable when that changes on an active object.
 */
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool changed = isEnabled != value;
                isEnabled = value;
                if (changed && this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
                {
                    Engine.Send(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => enabled && !Dead && gameObject.activeInHierarchy;
    }
}
