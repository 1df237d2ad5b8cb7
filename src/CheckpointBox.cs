/*
 * Trigger that makes associatedCheckpoint the player's checkpoint when a PlayerController enters.
 * With triggerOnce only the first entry counts. Otherwise every entry reassigns it, so re-entering
 * an earlier box moves the checkpoint back.
 */
using UnityEngine;

public class CheckpointBox : MonoBehaviour
{
    public GameObject associatedCheckpoint;
    public bool triggerOnce;

    bool triggered;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!associatedCheckpoint)
            return;
        
        if (col.gameObject.GetComponent<PlayerController>())
        {
            if (!triggerOnce || triggerOnce && !triggered)
            {
                triggered = true;
                GameManager.Instance.playerCheckpoint = associatedCheckpoint;
            }
        }
    }
}
