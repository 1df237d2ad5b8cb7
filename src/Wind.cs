/*
 * Wind zone whose isOn state drives its particles, particle WindZone and audio. While on,
 * CollideStay, reached from a child WindCollider, pushes non-kinematic rigidbodies along
 * transform.up and caps their speed. Activate toggles the state, while TurnOn and TurnOff preset
 * the opposite state so the toggle lands on the requested one.
 */
using UnityEngine;

public class Wind : MonoBehaviour
{
    /// <summary>
    /// Static, so one speed cap is shared by every wind zone.
    /// </summary>
    public static float maxVelocity = 30f;
    
    public ParticleSystem particles;
    public WindZone particleWind;
    public BoxCollider2D box;
    public AudioSource audio;
    public float force;
    public bool isOn;

    private void Awake()
    {
        if (isOn)
        {
            particles.Play();
            particleWind.gameObject.SetActive(true);
            audio.Play();
        }
        else
        {
            particles.Stop();
            particleWind.gameObject.SetActive(false);
            audio.Stop();
        }
    }

    private void Update()
    {
        audio.pitch = Time.timeScale;
    }

    public void TurnOn()
    {
        isOn = false;
        Activate();
    }
    
    public void TurnOff()
    {
        isOn = true;
        Activate();
    }

    public void Activate()
    {
        isOn = !isOn;
        
        if (isOn)
        {
            particles.Play();
            particleWind.gameObject.SetActive(true);
            audio.Play();
        }
        else
        {
            particles.Stop();
            particleWind.gameObject.SetActive(false);
            audio.Stop();
        }
        
        
        // Wakes sleeping bodies already inside the zone so resting objects start getting pushed
        // when the wind starts.
        if (isOn)
        {
            Bounds bounds = box.bounds;
            // The query box is centred on the collider bounds, sized by the object's world scale
            // and turned by its z angle.
            Collider2D[] cols = Physics2D.OverlapBoxAll(bounds.center, box.gameObject.transform.lossyScale, box.gameObject.transform.eulerAngles.z);

            foreach (Collider2D col in cols)
            {
                Rigidbody2D rigidbody = col.GetComponentInParent<Rigidbody2D>();
                if (rigidbody && rigidbody.IsSleeping())
                    rigidbody.WakeUp();
            }
        }
    }

    void CollideStay(Collider2D col)
    {
        Rigidbody2D rigidbody = col.gameObject.GetComponentInParent<Rigidbody2D>();
        if (isOn && rigidbody && !rigidbody.isKinematic)
        {
            rigidbody.AddForce(transform.up * force);
            // Caps speed only while inside the wind. With maxVelocity 30, a velocity of (40,0)
            // becomes (30,0).
            if (rigidbody.velocity.magnitude > maxVelocity)
            {
                rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
            }
        }
    }
}
