/*
 * Impact sound for ejected shells. Awake adds a fresh AudioSource to this object, and each
 * collision picks one of two impact clips at random. Volume is proportional to impact speed,
 * capped at volumeMax.
 */
using UnityEngine;

public class Shell : MonoBehaviour
{
    public float volumeMax;
    public float volumeSensitivity;
    public AudioClip impact1Sound;
    public AudioClip impact2Sound;
    public AudioSource audio;

    void Awake()
    {
        audio = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        audio.pitch = Time.timeScale;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        audio.clip = UnityEngine.Random.Range(0f, 1f) > 0.5f ? impact1Sound : impact2Sound;
        audio.volume = Mathf.Lerp(0f, volumeMax, col.relativeVelocity.magnitude * volumeSensitivity);
        audio.Play();
    }
}
