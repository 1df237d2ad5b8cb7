/*
 * Recoil pistol. Fire1 checks holder, equipped state, pause and cooldown, then knocks the holder
 * backward by an impulse along -transform.right. It adds screen shake and pushback, raycasts
 * forward to toggle any Switch hit, drops a spent casing and shows the muzzle flash for
 * fireFlashTime. Ammo is spent only while the holder is airborne. Reload refills the magazine and
 * clears the cooldown.
 */
using System;

using UnityEngine;

public class Pistol : Weapon
{
    public float fireForce;
    public float fireRateMax;
    public float screenShakeAmount;
    public float pushbackAmount;
    public float fireFlashTime;
    public GameObject clipObject;
    public GameObject spentBullet;
    public GameObject fireFlash;
    public AudioClip pickupSound;
    public AudioClip fireSound;
    public AudioClip reloadSound;
    public AudioClip emptySound;
    public AudioSource audio;

    private float fireRateCounter;

    private void Awake()
    {
        currentBullets = magazineSize;
    }

    private void Update()
    {
        audio.pitch = Time.timeScale;

        if (!currentlyEquipped)
            return;
        
        // Cooldown counts down only while equipped and is clamped at zero, so a weapon put away
        // keeps its remaining wait until reloaded.
        fireRateCounter = Mathf.Clamp(fireRateCounter - Time.deltaTime, 0f, float.MaxValue);
    }

    public override void OnPickup(PlayerController player)
    {
        base.OnPickup(player);
        audio.PlayOneShot(pickupSound);
    }

    public async override void Fire1()
    {
        if (!holder || !currentlyEquipped || GameManager.Instance.gameIsPaused)
            return;
        
        if (fireRateCounter > 0f)
            return;

        // An empty shot only clicks. It starts no cooldown and gives no recoil.
        if (currentBullets == 0)
        {
            audio.PlayOneShot(emptySound);
            return;
        }

        fireRateCounter = fireRateMax;

        // Shots from the ground cost no ammo, so only airborne shots use up the magazine.
        if (!holder.grounded)
            currentBullets--;

        audio.PlayOneShot(fireSound);
        
        holder.rigidbody.AddForce(-transform.right * fireForce, ForceMode2D.Impulse);

        holder.AddScreenShake(screenShakeAmount);
        holder.AddWeaponPushback(pushbackAmount);

        // Bits for the layers the shot ignores. Inverting the mask makes the ray hit every other
        // layer.
        int layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("WeaponHeld")) | (1 << LayerMask.NameToLayer("Ignore Raycast"));

        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, Mathf.Infinity, ~layerMask);

        if (hit)
        {
            Switch obj = hit.transform.gameObject.GetComponent<Switch>();
            if (obj)
                obj.Activate(true);
        }

        DispenseBullet();
        
        fireFlash.SetActive(true);
        // Waits in real milliseconds, not scaled time: for example, fireFlashTime 0.05 gives 50
        // ms.
        await System.Threading.Tasks.Task.Delay((int) (fireFlashTime * 1000));
        fireFlash.SetActive(false);
    }

    public override void Reload()
    {
        // A full magazine returns before anything else, so no sound or clip drop happens and the
        // cooldown stays.
        if (currentBullets == magazineSize)
            return;

        currentBullets = magazineSize;
        fireRateCounter = 0f;

        // The magazine and cooldown reset even when not equipped, but sound and the dropped clip
        // only happen for the equipped weapon.
        if (!currentlyEquipped)
            return;
        
        audio.PlayOneShot(reloadSound);
        DispenseClip();
    }
    
    void DispenseBullet()
    {
        // Copies the spentBullet object at its current pose and activates the copy. It is moved to
        // the WeaponSpentAmmo layer and pushed 3 to 6 units in a random direction with a small
        // spin. Each copy is destroyed after 60 seconds.
        GameObject clone = Instantiate(spentBullet, spentBullet.transform.position, spentBullet.transform.rotation);
        clone.SetActive(true);
        clone.layer = LayerMask.NameToLayer("WeaponSpentAmmo");
        
        Rigidbody2D cloneRigidbody = clone.GetComponent<Rigidbody2D>();
        cloneRigidbody.simulated = true;
        cloneRigidbody.AddForce(UnityEngine.Random.insideUnitCircle.normalized * UnityEngine.Random.Range(3f, 6f));
        cloneRigidbody.AddTorque(UnityEngine.Random.Range(-0.15f, 0.15f));
        
        clone.GetComponent<BoxCollider2D>().enabled = true;
        
        Destroy(clone, 60f);
    }
    
    void DispenseClip()
    {
        // Same as the casing drop, with a force range of 2 to 6 and a smaller spin.
        GameObject clone = Instantiate(clipObject, clipObject.transform.position, clipObject.transform.rotation);
        clone.SetActive(true);
        clone.layer = LayerMask.NameToLayer("WeaponSpentAmmo");
        
        Rigidbody2D cloneRigidbody = clone.GetComponent<Rigidbody2D>();
        cloneRigidbody.simulated = true;
        cloneRigidbody.AddForce(UnityEngine.Random.insideUnitCircle.normalized * UnityEngine.Random.Range(2f, 6f));
        cloneRigidbody.AddTorque(UnityEngine.Random.Range(-0.1f, 0.1f));
        
        clone.GetComponent<BoxCollider2D>().enabled = true;
        
        Destroy(clone, 60f);
    }
}
