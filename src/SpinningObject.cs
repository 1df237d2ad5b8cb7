/*
 * Rotates this object every frame by speed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class SpinningObject : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    private void Update()
    {
        transform.Rotate(transform.forward, speed * Time.deltaTime);
    }
}
