/*
 * Forwards each trigger-stay contact to a CollideStay method on this object or a parent, such as
 * Wind.
 */
using UnityEngine;

public class WindCollider : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D col)
    {
        SendMessageUpwards("CollideStay", col);
    }
}
