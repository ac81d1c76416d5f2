/*
 * Flaps a wing rigidbody forever. It rests, rotates to m_degrees, or to m_degrees with X negated
 * when isInverse is set, rests again, rotates back to identity, and then starts over. isInverse is
 * read once at the start of each cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level04Wings : MonoBehaviour {

    private Rigidbody _thisRigid;

    public float m_restTime;
	public float m_speed;
    public Vector3 m_degrees;

    internal bool isInverse;

    void OnEnable()
    {
        // Each enable starts in the normal direction, whatever the bird set before.
        isInverse = false;

		_thisRigid = this.gameObject.GetComponent<Rigidbody>();

        StartCoroutine(RotateNow());
    }

    IEnumerator RotateNow()
    {
        yield return new WaitForSeconds(m_restTime);

        Quaternion targetQuat;

        if (!isInverse)
        {
            targetQuat = Quaternion.Euler(m_degrees);
        }
        else
        {
            targetQuat = Quaternion.Euler(new Vector3(-m_degrees.x, m_degrees.y, m_degrees.z));
        }

        while (Quaternion.Angle(_thisRigid.rotation, targetQuat) != 0)
        {
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuat, Time.deltaTime * m_speed));
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(m_restTime);

        Quaternion returnQuat = Quaternion.Euler(Vector3.zero);

        while (Quaternion.Angle(_thisRigid.rotation, returnQuat) != 0)
        {
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, returnQuat, Time.deltaTime * m_speed));
            yield return new WaitForFixedUpdate();
        }

        // Each cycle starts a fresh coroutine and then ends, instead of looping in place.
        StartCoroutine(RotateNow());
    }
}
