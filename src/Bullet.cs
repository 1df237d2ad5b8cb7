/*
 * Plays its sound on each collision at a volume proportional to impact speed times
 * volumeSensitivity, capped at volumeMax. Pitch tracks timeScale, so slow motion lowers it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float volumeMax;
    public float volumeSensitivity;
    public AudioSource audio;

    void Update()
    {
        audio.pitch = Time.timeScale;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        audio.volume = Mathf.Lerp(0f, volumeMax, col.relativeVelocity.magnitude * volumeSensitivity);
        audio.Play();
    }
}
