/*
 * Ground test: the contact normal's angle minus 90 degrees is its tilt from straight up, and any
 * contact within 45 degrees counts. A floor normal (0,1) gives 0 and is grounded, a wall normal
 * (1,0) gives -90 and is not, and a ceiling (0,-1) gives -180. At most contactPoints.Length
 * contacts are examined.
 */
using UnityEngine;

public static class Util
{
    /// <summary>
    /// Checks whether a given Rigidbody2D is currently in contact with a surface it counts as standable or being ground.
    /// </summary>
    public static bool CheckIsGrounded(Rigidbody2D rigidbody, ContactFilter2D contactFilter, ContactPoint2D[] contactPoints)
    {
        int numColliders = rigidbody.GetContacts(contactFilter, contactPoints);

        // Horizontal-ground detection algorithm
        for (int i = 0; i < numColliders; i++)
        {
            ContactPoint2D contactPoint = contactPoints[i];
                    
            float rot = Mathf.Atan2(contactPoint.normal.y, contactPoint.normal.x) * Mathf.Rad2Deg - 90f;
                    
            if (Mathf.Abs(rot) <= 45f)
            {
                return true;
            }
        }

        return false;
    }
}
