/*
 * Kills the player through GameManager when a Player-layer collider with a PlayerController enters
 * the trigger.
 */
using UnityEngine;


public class KillBox : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (col.gameObject.GetComponent<PlayerController>())
                GameManager.Instance.KillPlayer();
        }
    }
}
