/*
 * Stand-in for UnityEngine.ParticleSystem: keeps whether it plays; nothing is drawn.
 */
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
