/*
 * Recoil shotgun that fires like the pistol. It pushes the holder back along -transform.right,
 * shakes the screen, adds pushback, toggles a Switch hit by the raycast and flashes. The shell is
 * not dropped on firing: Fire1 marks it pending, and Update ejects it with the reload sound once
 * the cooldown is half spent. Airborne shots cost ammo. Reload always refills the magazine.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

public class Shotgun : Weapon
{
    public float fireForce;
    public float fireRateMax;
    public float screenShakeAmount;
    public float pushbackAmount;
    public float fireFlashTime;
    public GameObject shell;
    public GameObject fireFlash;
    public AudioClip pickupSound;
    public AudioClip fireSound;
    public AudioClip reloadSound;
    public AudioClip emptySound;
    public AudioSource audio;

    private float fireRateCounter;
    private bool shellEjected = true;

    private void Awake()
    {
        currentBullets = magazineSize;
    }

    private void Update()
    {
        audio.pitch = Time.timeScale;

        if (!currentlyEquipped)
            return;
        
        fireRateCounter = Mathf.Clamp(fireRateCounter - Time.deltaTime, 0f, float.MaxValue);

        // Example: with fireRateMax 1, the shell pops out about 0.5 seconds after the shot. This
        // only happens while equipped, because the countdown stops otherwise.
        if (!shellEjected && fireRateCounter < fireRateMax / 2f)
        {
            shellEjected = true;
            EjectShell();
            audio.PlayOneShot(reloadSound);
        }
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

        if (currentBullets == 0)
        {
            audio.PlayOneShot(emptySound);
            return;
        }

        fireRateCounter = fireRateMax;

        // Marks a shell as pending so Update ejects exactly one per shot.
        shellEjected = false;

        if (!holder.grounded)
            currentBullets--;

        audio.PlayOneShot(fireSound);
        
        holder.rigidbody.AddForce(-transform.right * fireForce, ForceMode2D.Impulse);

        holder.AddScreenShake(screenShakeAmount);
        holder.AddWeaponPushback(pushbackAmount);

        int layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("WeaponHeld")) | (1 << LayerMask.NameToLayer("Ignore Raycast"));

        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, Mathf.Infinity, ~layerMask);

        if (hit)
        {
            Switch obj = hit.transform.gameObject.GetComponent<Switch>();
            if (obj)
                obj.Activate(true);
        }
        
        fireFlash.SetActive(true);
        await System.Threading.Tasks.Task.Delay((int)(fireFlashTime * 1000));
        fireFlash.SetActive(false);
    }
    
    /// <summary>
    /// Unlike the pistol there is no full-magazine check, so reloading a full shotgun still clears
    /// the cooldown and plays the sound.
    /// </summary>
    public override void Reload()
    {
        currentBullets = magazineSize;
        fireRateCounter = 0f;

        if (!currentlyEquipped)
            return;
        
        audio.PlayOneShot(reloadSound);
    }

    void EjectShell()
    {
        GameObject clone = Instantiate(shell, shell.transform.position, shell.transform.rotation);
        clone.SetActive(true);
        clone.layer = LayerMask.NameToLayer("WeaponSpentAmmo");
        
        Rigidbody2D cloneRigidbody = clone.GetComponent<Rigidbody2D>();
        cloneRigidbody.simulated = true;

        // Picks a direction between transform.up rotated -45 and +45 degrees. Lerping two unit
        // vectors 90 degrees apart shortens the result to about 0.71 at the midpoint, so middle
        // ejections get less force.
        Vector2 dir = Vector2.Lerp(Quaternion.AngleAxis(-45f, Vector3.forward) * transform.up, Quaternion.AngleAxis(45f, Vector3.forward) * transform.up, Random.Range(0f, 1f));
        
        cloneRigidbody.AddForce(dir * Random.Range(3f, 6f));
        cloneRigidbody.AddTorque(Random.Range(-0.1f, 0.1f));
        
        clone.GetComponent<BoxCollider2D>().enabled = true;
        
        Destroy(clone, 60f);
    }
}
