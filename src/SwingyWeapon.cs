/*
 * Pushes an airborne holder according to how quickly the weapon is turned. Each physics step
 * applies a force along the average of the last and current facing directions. The force is the
 * curve value for time spent airborne times a turn-speed factor times forceMultiplier. Landing
 * resets the airborne time.
 */
using UnityEngine;

public class SwingyWeapon : Weapon
{
    public float swingSensitivity;
    public AnimationCurve swingForceOverTime;
    public float forceMultiplier;

    private float currentSwingTime;
    private Vector3 rotLastFrame;

    void Awake()
    {
    }

    void Update()
    {
        if (!holder)
            return;
        
        if (holder.grounded)
        {
            currentSwingTime = 0f;
            return;
        }

        currentSwingTime += Time.deltaTime;
    }

    void FixedUpdate()
    {
        if (!currentlyEquipped)
            return;
        
        float swingTimeForce = swingForceOverTime.Evaluate(currentSwingTime);

        // Degrees turned since the last step divided by 45 times sensitivity, clamped to 0 to 1.
        // With sensitivity 1, a 22.5 degree turn gives 0.5. The sensitivity floor of 0.001 avoids
        // dividing by zero.
        float swingSpeedForce = Mathf.Clamp01(Mathf.Abs(Vector3.SignedAngle(rotLastFrame, transform.right, Vector3.forward)) / (45f * Mathf.Clamp(swingSensitivity, 0.001f, float.MaxValue)));

        float force = swingTimeForce * swingSpeedForce * forceMultiplier;
        
        holder.rigidbody.AddForce(Vector2.Lerp(rotLastFrame, transform.right, 0.5f).normalized * force);

        // Stored for the next physics step's turn measurement and force direction.
        rotLastFrame = transform.right;
    }

    public override void Fire1()
    {
    }
    
    public override void Reload()
    {
    }
}
