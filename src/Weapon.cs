/*
 * Base for held weapons. It stores ammo counts and the holder, which OnPickup assigns. SetEquipped
 * flips currentlyEquipped, shows or hides the sprite and enables the collider to match. Subclasses
 * gate firing and cooldown on currentlyEquipped.
 */
using UnityEngine;

public abstract class Weapon : MonoBehaviour
{
    public int currentBullets;
    public int magazineSize;

    public PlayerController holder;

    public GameObject sprite;

    public bool currentlyEquipped;

    public abstract void Fire1();
    public abstract void Reload();
    
    public virtual void OnPickup(PlayerController player)
    {
        holder = player;
    }

    public virtual void SetEquipped(bool equipped)
    {
        currentlyEquipped = equipped;
        
        sprite.SetActive(equipped);

        if (GetComponent<Collider2D>() != null)
            GetComponent<Collider2D>().enabled = equipped;
    }
}
