/*
 * Walks an enemy at a fixed horizontal speed while it stands on ground, and reverses it at ledges
 * and walls. Each frame it checks grounding, casts a ray down just past its leading edge, and
 * scans its contact normals for a wall facing its direction of travel.
 */
using UnityEngine;

public class Goombox : MonoBehaviour
{
    public float movementSpeed;
    public bool movingRight;
    
    public Rigidbody2D rigidbody;
    public BoxCollider2D collider;
    public LayerMask collidingLayers;

    private ContactPoint2D[] contactPoints;
    private ContactFilter2D contactFilter;

    private RaycastHit2D ledgeCheck;
    
    private bool grounded;
    
    private void Awake()
    {
        contactFilter = new ContactFilter2D();
        contactFilter.layerMask = collidingLayers;
        contactFilter.useLayerMask = true;
        contactPoints = new ContactPoint2D[16];
    }

    private void Update()
    {
        grounded = Util.CheckIsGrounded(rigidbody, contactFilter, contactPoints);

        float horizontalVelocity = movementSpeed * (movingRight ? 1 : -1);
        // Speed is set only while grounded, so in the air the body keeps the horizontal velocity
        // it had when it left the ground.
        if (grounded)
        {
            rigidbody.velocity = new Vector2(horizontalVelocity, rigidbody.velocity.y);
        }
        
        if (grounded)
        {
            // Starts 0.01 outside the leading side at mid-height; a length of half the height plus
            // 0.05 reaches 0.05 below the collider's bottom.
            Vector2 checkPos = new Vector2(movingRight ? 
                collider.bounds.max.x + 0.01f : 
                collider.bounds.min.x - 0.01f, 
                collider.bounds.min.y + collider.bounds.size.y / 2);
            
            ledgeCheck = Physics2D.Raycast(checkPos, Vector2.down,
                0.05f + collider.bounds.size.y / 2, collidingLayers);
        }

        bool touchingWall = false;
        for (int i = 0; i < rigidbody.GetContacts(contactFilter, contactPoints); i++)
        {
            ContactPoint2D point = contactPoints[i];
            
            // Angle of the contact normal in 0 to 360 degrees. Moving right into a wall, the
            // normal (-1,0) gives 180, plus 90 gives 270, which matches. A floor normal (0,1)
            // gives 180, which is within 45 of neither 270 nor 90.
            float angle = Mathf.Atan2(point.normal.y, point.normal.x) * Mathf.Rad2Deg;
            if (angle < 0) angle += 360;
            if (Mathf.Abs((angle + 90) % 360 - (movingRight ? 270 : 90)) <= 45)
            {
               touchingWall = true;
            }
        }

        // ledgeCheck keeps its last value while airborne, but it is only consulted when grounded.
        if (grounded && !ledgeCheck || touchingWall)
        {
            movingRight = !movingRight;
        }
    }
}
