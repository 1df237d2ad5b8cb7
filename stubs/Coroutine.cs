/*
 * Stand-in for UnityEngine.Coroutine: a routine that waits for game time between its steps and
 * stops once its script's object is deactivated or destroyed.
 */
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal bool done;
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private double resumeAt;
        private int yieldedInFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Advance()
        {
            done = !routine.MoveNext();
            resumeAt = Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
            yieldedInFrame = Time.frameCount;
        }

        internal void Tick()
        {
            done |= !owner || !owner.gameObject.activeInHierarchy;
            if (!done && Time.frameCount > yieldedInFrame && Time.now >= resumeAt - 1e-6)
            {
                Advance();
            }
        }
    }
}
