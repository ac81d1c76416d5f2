/*
 * Reacts to the first collision. After a delay, it turns on a top collider, slides the body to
 * m_movePos, and then spins it on a circle of radius 1.5 with ever-growing angular speed for a
 * random time. It then turns the top collider off and flips the body to 180° on z.
 */
using System.Collections;
using UnityEngine;


public class Level06Controller : MonoBehaviour
{
    /// <summary>
    /// This flag ensures that only the first collision starts the sequence. It is reset only in
    /// OnEnable.
    /// </summary>
    bool            _isDone;
    Rigidbody       _thisRigid;
    public float    m_startTime;
    public GameObject   m_topColl;
    public float        m_accel;
    public float        m_moveSpeed;
    public Vector3      m_movePos;
    public float        m_circleSpeed;
    public int          m_minTime;
    public int          m_maxTime;
    public float        m_rotSpeed;

    void OnEnable()
    {
        _isDone = false;
        _thisRigid = gameObject.GetComponent<Rigidbody>();
    }

    void OnCollisionEnter()
    {
        if (!_isDone)
        {
            _isDone = true;
            StartCoroutine(Move());
        }
    }

    IEnumerator     Move()
    {
        yield return (new WaitForSeconds(m_startTime));
        m_topColl.SetActive(true);
        // MoveTowards never overshoots, so the distance reaches exactly 0 and the loop ends.
        while (Vector3.Distance(_thisRigid.position, m_movePos) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, m_movePos, Time.deltaTime * m_moveSpeed));
            yield return (new WaitForFixedUpdate());
        }
        float       radius = 1.5f;
        float       accel = m_accel;
        Vector3     centre = new Vector3(0f, _thisRigid.position.y, 0f);
        float       angle = _thisRigid.position.x;
        // The int overload of Range excludes m_maxTime. With 2 and 4 the result is 2 or 3 seconds,
        // which is 100 or 150 steps at a delta of 0.02.
        float       rand = Random.Range(m_minTime, m_maxTime) / Time.deltaTime;

        for (float i = 0f; i < rand; i++)
        {
            // accel grows by m_accel every step, so the angular speed rises linearly. The first
            // step already uses twice m_accel.
            accel += m_accel;
            angle += (m_circleSpeed + accel) * Time.deltaTime;
            var offset = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * radius;

            _thisRigid.MovePosition(centre + offset);
            yield return (new WaitForFixedUpdate());
        }
        yield return (new WaitForFixedUpdate());
        Quaternion  targetQuat = Quaternion.Euler(new Vector3(0f, 0f, 180f));
        // The top collider is removed before the flip.
        m_topColl.SetActive(false);
       
        while (Quaternion.Angle(_thisRigid.rotation, targetQuat) != 0)
        {
            _thisRigid.MoveRotation(Quaternion.RotateTowards(_thisRigid.rotation, targetQuat, Time.deltaTime * m_rotSpeed));
            yield return (new WaitForFixedUpdate());
        }
    }
}
