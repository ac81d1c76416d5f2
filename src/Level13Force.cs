/*
 * Pushes this body with the force m_force multiplied by m_speed on every physics step.
 */
using UnityEngine;

public class Level13Force : MonoBehaviour
{
    private Rigidbody   _thisRigid;
    public float        m_speed;
    public Vector3      m_force;

    void OnEnable()
    {
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    void    FixedUpdate()
    {
        _thisRigid.AddForce(m_force * m_speed);
    }
}
