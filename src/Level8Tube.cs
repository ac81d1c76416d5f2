/*
 * While a body with a rigidbody stays in contact, pushes it steadily left or right like a
 * conveyor, with m_speed as the size of the force.
 */
using UnityEngine;

public class Level8Tube : MonoBehaviour {

    public bool m_isRight;
    public float m_speed;

    private void OnCollisionStay(Collision other)
    {
        // Colliders with no attached rigidbody cannot take a force, so they are skipped.
        if (other.collider.attachedRigidbody)
        {
            if (m_isRight)
            {
                // The force is applied on every contact step, so it builds up speed over time.
                other.collider.attachedRigidbody.AddForce(Vector3.right * m_speed, ForceMode.Force);
            }
            else
            {
                other.collider.attachedRigidbody.AddForce(Vector3.left * m_speed, ForceMode.Force);
            }
        }
    }
}
