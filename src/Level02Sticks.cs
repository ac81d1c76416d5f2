/*
 * On its first collision after each enable, a stick flips a coin; on one outcome it glides its
 * rigidbody to m_movePos at m_moveSpeed, one physics step at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level02Sticks : MonoBehaviour {

    private bool _isDone;

    private Rigidbody _thisRigid;

    public float m_moveSpeed;
    public Vector3 m_movePos;

    void OnEnable()
    {
        _isDone = false;

        _thisRigid = this.gameObject.GetComponent<Rigidbody>();
    }
	
	void OnCollisionEnter () {
		if (!_isDone)
        {
            _isDone = true;

            // The integer overload excludes the upper bound, so this is 0 or 1, with even odds.
            float random = Random.Range(0, 2);

            if (random == 0)
            {
                StartCoroutine(Move());
            }
        }
    }

    IEnumerator Move()
    {
        yield return new WaitForFixedUpdate();

        // MoveTowards returns the target exactly once it is within one step, so the loop does end.
        while (Vector3.Distance(_thisRigid.position, m_movePos) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_movePos, Time.deltaTime * m_moveSpeed));
            yield return new WaitForFixedUpdate();
        }
    }
}
