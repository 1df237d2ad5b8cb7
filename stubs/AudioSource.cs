/*
 * Stand-in for UnityEngine.AudioSource: keeps whether it plays and what it played last; nothing is
 * heard.
 */
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying;
        public AudioClip lastPlayed;

        public void Play()
        {
            isPlaying = true;
            lastPlayed = clip;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }
    }
}
