/*
 * Carries out one egg's part of the level when its master starts it: it enables the colliders on
 * both halves, spins the egg on the same circle (centre 0,3,0, radius 1.8) for the number of fixed
 * steps passed in, and then rotates the halves to their open angles.
 */
using System.Collections;
using UnityEngine;

public class Level05Slave : MonoBehaviour
{
    public Rigidbody            m_left;
    public Rigidbody            m_right;
    private Rigidbody           _thisRigid;
    public float                m_circleSpeed;
    public float                m_speed;
    public Vector3              m_degreesLeft;
    public Vector3              m_degreesRight;

    void    OnEnable()
    {
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    public IEnumerator    Open(float random)
    {
        // The halves' colliders become active only when opening begins.
        m_left.GetComponent<Collider>().enabled = true;
        m_right.GetComponent<Collider>().enabled = true;
        float           radius = -1.8f;
        Vector3         centre = new Vector3(0f, 3f, 0f);
        // As in the master, the starting angle is read from the x position.
        float           angle = _thisRigid.position.x;
       

        // The step count comes from the master and is truncated to an int, so a value below 1
        // skips the circling entirely.
        for (int i = 0; i < (int)random; i++)
        {

            angle += m_circleSpeed * Time.deltaTime;
            var offset = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * radius;

            _thisRigid.MovePosition(centre + offset);

            yield return (new WaitForFixedUpdate());
        }
        Quaternion  targetQuatLeft = Quaternion.Euler(m_degreesLeft);
        Quaternion  targetQuatRight = Quaternion.Euler(m_degreesRight);

        // The halves keep turning until both are exactly at their targets.
        while (Quaternion.Angle(m_left.rotation, targetQuatLeft) != 0 || Quaternion.Angle(m_right.rotation, targetQuatRight) != 0)
        {
            m_left.MoveRotation(Quaternion.RotateTowards(m_left.rotation, targetQuatLeft, Time.deltaTime * m_speed));
            m_right.MoveRotation(Quaternion.RotateTowards(m_right.rotation, targetQuatRight, Time.deltaTime * m_speed));
            yield return (new WaitForFixedUpdate());
        }
    }
}
