/*
 * Stand-in for the experimental Input System's InputAction. Once a frame, while enabled, it reads
 * its bound keys: started when they are first actuated, performed when the value changes while
 * actuated, cancelled (back to Waiting, value zero) on release or when disabled mid-press.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Experimental.Input
{
    /// <summary>
    /// Enable adds the action to enabledActions. Update sums the directions of held bound keys and
    /// clamps each axis to [-1, 1], so W and D held read (1, 1). It then fires started, cancelled
    /// or performed through Change, which sets value and phase before calling back.
    /// </summary>
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        public string name;
        internal List<(KeyCode key, Vector2 direction)> bindings = new List<(KeyCode, Vector2)>();
        private Vector2 value;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> cancelled;

        public InputActionPhase phase { get; private set; } = InputActionPhase.Disabled;

        internal void Enable()
        {
            if (phase == InputActionPhase.Disabled)
            {
                phase = InputActionPhase.Waiting;
                enabledActions.Add(this);
            }
        }

        internal void Disable()
        {
            if (phase == InputActionPhase.Started || phase == InputActionPhase.Performed)
            {
                Change(Vector2.zero, InputActionPhase.Waiting, cancelled);
            }
            phase = InputActionPhase.Disabled;
            enabledActions.Remove(this);
        }

        internal void Update()
        {
            Vector2 read = Vector2.zero;
            foreach ((KeyCode key, Vector2 direction) in bindings)
            {
                read += Engine.keys.Contains(key) ? direction : Vector2.zero;
            }
            read = new Vector2(Mathf.Clamp(read.x, -1f, 1f), Mathf.Clamp(read.y, -1f, 1f));
            bool actuated = read.x != 0f || read.y != 0f;
            if (phase == InputActionPhase.Waiting && actuated)
            {
                Change(read, InputActionPhase.Started, started);
            }
            else if (phase != InputActionPhase.Waiting && !actuated)
            {
                Change(read, InputActionPhase.Waiting, cancelled);
            }
            else if (actuated && (read.x != value.x || read.y != value.y))
            {
                Change(read, InputActionPhase.Performed, performed);
            }
        }

        private void Change(Vector2 newValue, InputActionPhase newPhase, Action<CallbackContext> callbacks)
        {
            value = newValue;
            phase = newPhase;
            callbacks?.Invoke(new CallbackContext(this));
        }

        public struct CallbackContext
        {
            private readonly InputAction action;

            internal CallbackContext(InputAction action)
            {
                this.action = action;
            }

            public bool started => action.phase == InputActionPhase.Started;

            /// <summary>
            /// A button reads as a float, 1 or 0; a composite as its Vector2.
            /// </summary>
            public T ReadValue<T>() => (T)(typeof(T) == typeof(float) ? action.value.x : (object)action.value);
        }
    }
}
