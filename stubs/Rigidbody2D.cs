/*
 * Stand-in for UnityEngine.Rigidbody2D: a body moved by Physics2D's step, or by MovePosition when
 * it is kinematic. It keeps the contacts of the last step in which it moved.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public bool isKinematic;
        public bool simulated = true;
        public PhysicsMaterial2D sharedMaterial;

        internal Vector2 currentVelocity;
        internal Vector2 force;
        internal bool sleeping;
        internal float restTime;
        internal List<ContactPoint2D> contacts = new List<ContactPoint2D>();

        public Vector2 velocity
        {
            get => currentVelocity;
            set
            {
                currentVelocity = value;
                WakeUp();
            }
        }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                currentVelocity += force / mass;
            }
            else
            {
                this.force += force;
            }
            WakeUp();
        }

        /// <summary>
        /// Rotation is not simulated; a torque only wakes the body.
        /// </summary>
        public void AddTorque(float torque)
        {
            WakeUp();
        }

        /// <summary>
        /// This stub moves the transform at once, whereas Unity applies MovePosition during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }

        public bool IsSleeping() => sleeping;

        public void WakeUp()
        {
            sleeping = false;
            restTime = 0f;
        }

        /// <summary>
        /// Only the filter's layer mask is applied here, whereas Unity's ContactFilter2D can also
        /// select by triggers, depth and normal angle.
        /// </summary>
        public int GetContacts(ContactFilter2D contactFilter, ContactPoint2D[] contacts)
        {
            int count = 0;
            foreach (ContactPoint2D contact in this.contacts)
            {
                if (count < contacts.Length && (!contactFilter.useLayerMask || (contactFilter.layerMask & 1 << contact.collider.gameObject.layer) != 0))
                {
                    contacts[count++] = contact;
                }
            }
            return count;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Rigidbody2D)base.CloneFor(owner);
            copy.contacts = new List<ContactPoint2D>();
            return copy;
        }
    }
}
