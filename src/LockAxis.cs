/*
 * Every frame, moves the rigidbody so that it keeps its x and y and takes a z derived from its
 * distance to zPosition.
 */
using UnityEngine;

public class LockAxis : MonoBehaviour {

    private float zPosition;
    Vector3 movementOffSet;

    Rigidbody _thisRigidBody;

    private void Awake()
    {
        _thisRigidBody = transform.GetComponent<Rigidbody>();
    }
    void Update()
    {

        if (transform.position.z != zPosition)
        {
            // The gap is scaled to 5%: a z of 2 with zPosition 0 gives a z target of -0.1.
            movementOffSet.z = (zPosition - transform.position.z) * 0.05f;
        }
        _thisRigidBody.MovePosition(new Vector3(transform.position.x, transform.position.y, movementOffSet.z));
    }
}
