/*
 * Makes a stick swing and return when it is hit. The first collision waits m_reactionTime, rotates
 * the stick to m_swingRot at m_swingSpeed, and then back to m_backRot at m_backSpeed.
 */
using System.Collections;
using UnityEngine;

public class Level07Sticks : MonoBehaviour
{
    bool            _isDone;
    Rigidbody       _thisRigid;
    public float    m_reactionTime;
    public float    m_swingSpeed;
    public Vector3  m_swingRot;
    public float    m_backSpeed;
    public Vector3  m_backRot;

    void OnEnable()
    {
        _isDone = false;
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Collisions that arrive while a swing is running are ignored because _isDone is still set.
    /// </summary>
    void OnCollisionEnter()
    {
        if (!_isDone)
        {
            _isDone = true;
            StartCoroutine(Swing());
        }
    }

    IEnumerator         Swing()
    {
        yield return (new WaitForSeconds(m_reactionTime));
        Quaternion targetQuatSwing = Quaternion.Euler(m_swingRot);

        while (Quaternion.Angle(_thisRigid.rotation, targetQuatSwing) != 0)
        {
            // RotateTowards clamps at the target, so the angle reaches exactly 0.
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuatSwing, Time.deltaTime * m_swingSpeed));
            yield return (new WaitForFixedUpdate());
        }
        Quaternion targetQuatBack = Quaternion.Euler(m_backRot);
        while (Quaternion.Angle(_thisRigid.rotation, targetQuatBack) != 0)
        {
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuatBack, Time.deltaTime * m_backSpeed));
            yield return (new WaitForFixedUpdate());
        }
        // Clearing the flag only after the return lets the next hit swing the stick again.
        _isDone = false;
    }
}
