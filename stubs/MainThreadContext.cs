/*
 * Part of the engine stand-in: the synchronization context of the frame loop, so that an awaited
 * task resumes inside a frame on the loop's thread, never on another thread.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            posted.Enqueue((d, state));
        }

        /// <summary>
        /// Runs what was posted before this call; what those post in turn waits for the next frame.
        /// </summary>
        internal void Run()
        {
            for (int count = posted.Count; count > 0 && posted.TryDequeue(out var item); count--)
            {
                try
                {
                    item.callback(item.state);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
