/*
 * On the first collision, waits m_startTime seconds, then turns the body toward the fixed Euler
 * angles in m_degrees. It turns at m_speed degrees per second, one physics step at a time.
 */
using System.Collections;
using UnityEngine;

public class Rotate : MonoBehaviour {

    /// <summary>
    /// Reset in OnEnable, so a re-enabled object can trigger its turn again. Until then, later
    /// collisions are ignored.
    /// </summary>
    private bool _isDone;

    private Rigidbody _thisRigid;
    public float m_startTime;
    public float m_speed;
    public Vector3 m_degrees;

    private void OnEnable()
    {
        _isDone = false;
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter()
    {
        if (!_isDone)
        {
            _isDone = true;
            StartCoroutine(RotateNow());
        }
    }

    IEnumerator RotateNow()
    {
        yield return new WaitForSeconds(m_startTime);
        Quaternion targetQuat = Quaternion.Euler(m_degrees);
        // RotateTowards stops at the target instead of overshooting, which lets the angle fall to
        // zero and end the loop.
        while (Quaternion.Angle(_thisRigid.rotation, targetQuat) != 0)
        {
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuat, Time.deltaTime * m_speed));
            yield return new WaitForFixedUpdate();
        }
    }
}
