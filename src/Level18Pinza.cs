/*
 * After the start delay, moves this body from m_pointA to m_pointB at a constant speed, over and
 * over. The points' positions are read on every step, so the path follows them if they move.
 */
using System.Collections;
using UnityEngine;

public class Level18Pinza : MonoBehaviour
{
    private Rigidbody   _thisRigid;
    public float        m_moveSpeed;
    public Transform    m_pointA;
    public Transform    m_pointB;

    void OnEnable()
    {
        // Starting the coroutine before _thisRigid is assigned works because its first step waits
        // before it uses the body.
        StartCoroutine(SetLevel());
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    IEnumerator     SetLevel()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        while (Vector3.Distance(_thisRigid.position, m_pointA.position) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointA.position, Time.deltaTime * m_moveSpeed));
            yield return (new WaitForFixedUpdate());
        }
        while (Vector3.Distance(_thisRigid.position, m_pointB.position) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointB.position, Time.deltaTime * m_moveSpeed));
            yield return (new WaitForFixedUpdate());
        }
        // Every restart waits the start delay again, so the body pauses at m_pointB before
        // returning to m_pointA.
        StartCoroutine(SetLevel());
    }
}
