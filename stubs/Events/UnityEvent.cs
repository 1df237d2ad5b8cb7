/*
 * Stand-in for UnityEngine.Events.UnityEvent: listeners called in the order they were added.
 */
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        private Action listeners;

        public void AddListener(Action call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}
