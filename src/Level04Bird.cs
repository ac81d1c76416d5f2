/*
 * Flies a bird's rigidbody along a scripted path. After the start delay it hangs the snake's start
 * from the bird with a CharacterJoint, then flies to A, turns to m_degrees, and flies to B with
 * both wings inverted. It then turns to m_degreesR and flies to C with the wings back to normal.
 * BreakJoint runs alongside and destroys the joint after a random delay, releasing the snake
 * mid-flight. The wings read isInverse once per flap cycle, so a change shows on their next flap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level04Bird : MonoBehaviour {

    public GameController m_gameController;

    public Level04Wings[] m_wingsController;

    public float m_accel;

    private Rigidbody _thisRigid;

    private CharacterJoint _thisJoint;

    public float randMin;
    public float randMax;

    public float m_rotSpeed;
    public Vector3 m_degrees;
    public Vector3 m_degreesR;

    public float m_moveSpeed;

    public Transform m_pointA;
    public Transform m_pointB;
    public Transform m_pointC;

    void OnEnable()
    {
        StartCoroutine(SetLevel());

        // SetLevel yields before anything else, so _thisRigid is assigned before the coroutine
        // first reads it.
        _thisRigid = this.gameObject.GetComponent<Rigidbody>();
    }

    IEnumerator SetLevel()
    {
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        m_gameController._clonedSnake.gameObject.SetActive(false);

        _thisJoint = m_gameController._startSnake.gameObject.AddComponent<CharacterJoint>();
        // Links the snake's start to this bird's body.
        _thisJoint.connectedBody = _thisRigid;

        _thisJoint.enablePreprocessing = false;
        _thisJoint.enableProjection = true;
        _thisJoint.projectionDistance = 0.018f;
        _thisJoint.projectionAngle = 45;
        _thisJoint.axis = new Vector3(0, 1, 0);

        m_gameController._clonedSnake.gameObject.SetActive(true);

        StartCoroutine(BreakJoint());

        float accel = m_accel;

        while (Vector3.Distance(_thisRigid.position, m_pointA.position) > 0)
        {
            // accel never resets across the three legs, so speed rises every step. With
            // m_moveSpeed 1 and m_accel 0.1, the steps run at 1.2, 1.3, 1.4 units per second and
            // onward.
            accel += m_accel;
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointA.position, Time.deltaTime * (m_moveSpeed + accel)));
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForEndOfFrame();

        Quaternion targetQuat = Quaternion.Euler(m_degrees);

        // RotateTowards lands exactly on the target once it is within one step, so the angle
        // reaches zero and the loop ends.
        while (Quaternion.Angle(_thisRigid.rotation, targetQuat) != 0)
        {
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuat, Time.deltaTime * m_rotSpeed));
            yield return new WaitForFixedUpdate();
        }

        // m_wingsController needs at least two entries; both wings flip together.
        m_wingsController[0].isInverse = true;
        m_wingsController[1].isInverse = true;

        while (Vector3.Distance(_thisRigid.position, m_pointB.position) > 0)
        {
            accel += m_accel;
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointB.position, Time.deltaTime * (m_moveSpeed + accel)));
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForEndOfFrame();

        Quaternion targetQuatR = Quaternion.Euler(m_degreesR);

        while (Quaternion.Angle(_thisRigid.rotation, targetQuatR) != 0)
        {
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuatR, Time.deltaTime * m_rotSpeed));
            yield return new WaitForFixedUpdate();
        }

        m_wingsController[0].isInverse = false;
        m_wingsController[1].isInverse = false;

        while (Vector3.Distance(_thisRigid.position, m_pointC.position) > 0)
        {
            accel += m_accel;
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_pointC.position, Time.deltaTime * (m_moveSpeed + accel)));
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator BreakJoint()
    {
        // With float arguments, both bounds can be returned.
        float random = Random.Range(randMin, randMax);

        yield return new WaitForSeconds(random);

        Destroy(this._thisJoint);
    }

    private void OnDisable()
    {
        // BreakJoint may already have destroyed the joint; the check covers both cases.
        if (_thisJoint)
        {
            Destroy(_thisJoint);
        }
    }
}
