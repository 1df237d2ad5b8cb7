/*
 * Stand-in for the experimental Input System's InputActionMap: named actions, enabled together.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Experimental.Input
{
    public class InputActionMap
    {
        public string name;
        internal List<InputAction> actions = new List<InputAction>();

        public bool enabled { get; private set; }

        public InputAction GetAction(string name) => actions.Find(a => a.name == name);

        public void Enable()
        {
            enabled = true;
            actions.ForEach(a => a.Enable());
        }

        public void Disable()
        {
            enabled = false;
            actions.ForEach(a => a.Disable());
        }

        /// <summary>
        /// A disabled copy with the same actions and bindings and no callbacks.
        /// </summary>
        public InputActionMap Clone()
        {
            return new InputActionMap { name = name, actions = actions.Select(a => new InputAction { name = a.name, bindings = a.bindings.ToList() }).ToList() };
        }
    }
}
