/*
 * Moves this object along the children of pathParent, in child order, at speed units per second.
 * Each frame it steps toward the current target child. When that child is reached inside the
 * frame, the leftover distance is carried toward the next target. At an end, loopBackToStart jumps
 * the index to the other end. Otherwise stopAtEnd halts, flips the direction and fires ReachedEnd,
 * and without either flag the object ping-pongs. Movement goes through Rigidbody2D.MovePosition
 * when a rigidbody is assigned, otherwise through the transform. Activate toggles isOn, while
 * TurnOn and TurnOff set it directly.
 */
using UnityEngine;
using UnityEngine.Events;

public class PathFollower : MonoBehaviour
{
    [Header("Events")]
    public UnityEvent ReachedEnd;
    
    [Header("References")]
    public GameObject pathParent;
    
    [Header("Options")]
    public float speed;
    public bool isOn;
    public bool loopBackToStart;
    public bool stopAtEnd;
    
    [Space]
    public Rigidbody2D rigidbody;
    
    /// <summary>
    /// Index of the child currently being approached. It stays within 0 to childCount - 1 as long
    /// as the path's child count does not shrink while running.
    /// </summary>
    private int pathIndex;
    private bool pathMovingForward = true;
    
    public void Activate()
    {
        isOn = !isOn;
    }
    
    public void TurnOn()
    {
        isOn = true;
    }
    
    public void TurnOff()
    {
        isOn = false;
    }
    
    void Update()
    {
        // A path needs at least two children to have a segment, so with zero or one child nothing
        // moves.
        if (isOn && pathParent.transform.childCount > 1)
        {
            Vector3 directionToObject = pathParent.transform.GetChild(pathIndex).position - transform.position;
            Vector3 directionNormalized = directionToObject.normalized;
            float offset = speed * Time.deltaTime;
            float leftoverOffset = 0f;
            
            // Arrival case: this frame's step would reach or pass the target. For example, speed 4
            // and deltaTime 0.25 give offset 1. With the target 0.3 away, the object moves 0.3 and
            // leftoverOffset 0.7 is spent toward the next target.
            if (Mathf.Abs(directionToObject.magnitude) < offset)
            {
                leftoverOffset = offset - Mathf.Abs(directionToObject.magnitude);
                offset = Mathf.Abs(directionToObject.magnitude);
                transform.position += directionNormalized * offset;
                
                // Stopping end: direction is flipped before returning, so the next TurnOn travels
                // back along the path. The leftover distance is dropped for this frame.
                if ((pathMovingForward && pathIndex == pathParent.transform.childCount - 1 || !pathMovingForward && pathIndex == 0)
                    && stopAtEnd && !loopBackToStart)
                {
                    isOn = false;
                    pathMovingForward = !pathMovingForward;
                    ReachedEnd.Invoke();
                    return;
                }
                else if (pathMovingForward && pathIndex == pathParent.transform.childCount - 1
                         || !pathMovingForward && pathIndex == 0)
                {
                    // Looping jumps straight to the opposite end's index. Ping-pong reverses and
                    // steps one index back, so with four children, arriving at index 3 going
                    // forward next targets index 2.
                    if (loopBackToStart)
                    {
                        pathIndex = pathMovingForward ? 0 : pathParent.transform.childCount - 1;
                    }
                    else
                    {
                        pathMovingForward = !pathMovingForward;
                        pathIndex += pathMovingForward ? 1 : -1;
                    }
                }
                else
                {
                    pathIndex += pathMovingForward ? 1 : -1;
                }
                
                // Direction is recomputed toward the new target so the leftover distance is spent
                // along the next segment.
                directionToObject = pathParent.transform.GetChild(pathIndex).position - transform.position;
                directionNormalized = directionToObject.normalized;
                
                if (rigidbody)
                {
                    rigidbody.MovePosition(rigidbody.position + (Vector2) directionNormalized * leftoverOffset);
                }
                else
                {
                    transform.position += (pathParent.transform
                        .GetChild(pathIndex).position - transform.position).normalized * leftoverOffset;
                }
            }
            else
            {
                if (rigidbody)
                {
                    rigidbody.MovePosition(rigidbody.position + (Vector2) directionNormalized * offset);
                }
                else
                {
                    transform.position += directionNormalized * offset;
                }
            }
        }
    }

    /// <summary>
    /// Editor aid that draws green lines between consecutive path children and a closing line when
    /// looping. Otherwise a red cube marks the last child. A green sphere marks the first child.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (pathParent && pathParent.transform.childCount > 1)
        {
            Gizmos.color = Color.green;
            Transform lastTransform = null;
            foreach (Transform child in pathParent.transform)
            {
                if (lastTransform)
                    Gizmos.DrawLine(lastTransform.position, child.position);
                lastTransform = child;
            }
            
            if (loopBackToStart)
                Gizmos.DrawLine(lastTransform.position, pathParent.transform.GetChild(0).position);
            else
            {
                Gizmos.color = Color.red;
                Gizmos.DrawCube(pathParent.transform.GetChild(pathParent.transform.childCount - 1).position, Vector3.one / 2f);
            }
            
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(pathParent.transform.GetChild(0).position, 0.25f);
        }
    }
}
