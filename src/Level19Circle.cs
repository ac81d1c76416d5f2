/*
 * Spins two rigid pieces together for a random time, then lets them fall under physics, fades them
 * out and destroys them. OnEnable schedules InvokeStart after m_startTime seconds. InvokeStart
 * schedules InvokeBreak after a random whole number of seconds and starts Rotate, which restarts
 * itself while _isBreak is false. InvokeBreak sets _isBreak, makes both bodies non-kinematic and
 * starts Transparent, which lowers the alpha every m_fadeInternval seconds.
 */
using System.Collections;
using UnityEngine;

public class Level19Circle : MonoBehaviour {
    private Vector3 _clockwise = new Vector3(0, 0, -360);
    private Vector3 _antiClockwise = new Vector3(0, 0, 360);
    /// <summary>
    /// Set by InvokeBreak and cleared on enable; Rotate checks it each physics step to end its loop
    /// and to stop restarting.
    /// </summary>
    private bool _isBreak;

    public int m_randMin;
    public int m_randMax;
    public float m_speed;
    public bool m_isClockwise;
    public float m_startTime;
    public float m_fadeInternval;
    public Rigidbody m_left;
    public Rigidbody m_right;

    private void OnEnable()
    {
        _isBreak = false;
        Invoke("InvokeStart", m_startTime);
    }

    public void InvokeStart()
    {
        // Random.Range with ints excludes the upper bound, so the +1 makes m_randMax reachable: a
        // min of 3 and a max of 5 give a wait of 3, 4 or 5 seconds.
        int randWait = Random.Range(m_randMin, m_randMax + 1);
        Invoke("InvokeBreak", randWait);
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {

        // lapse is the number of physics steps per second, for example 60 at a fixed step of
        // 1/60 s. The loop runs that many physics steps, and each step adds one share of a full
        // turn.
        float lapse = 1f / Time.fixedDeltaTime;
        Vector3 increment;


        if (m_isClockwise)
        {
            // With lapse 60 and m_speed 1, each step adds -6 degrees on z, so one pass of the
            // loop makes a full clockwise turn. An m_speed of 2 makes two turns per pass.
            increment = _clockwise / lapse * m_speed;
        }
        else
        {
            increment = _antiClockwise / lapse * m_speed;
        }

        for (float i = 0; i < lapse; i++)
        {
            var toAngleLeft = Quaternion.Euler(m_left.rotation.eulerAngles + increment);
            var toAngleRight = Quaternion.Euler(m_right.rotation.eulerAngles + increment);
            m_left.MoveRotation(toAngleLeft);
            m_right.MoveRotation(toAngleRight);
            // The flag is checked after the step's rotation is applied, so the step in which it
            // becomes set still moves both pieces once.
            if (_isBreak)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        // Each restart works out lapse again from the fixed step at that moment.
        if (!_isBreak)
        {
            StartCoroutine(Rotate());
        }
    }
    public void InvokeBreak()
    {
        StopCoroutine(Rotate());
        _isBreak = true;
        // Turning off kinematic hands both pieces over to gravity and collisions.
        m_left.isKinematic = false;
        m_right.isKinematic = false;
        StartCoroutine(Transparent());
    }

    IEnumerator Transparent()
    {
        // i rises by 0.1 from 0.1 toward 1, so the alpha falls from 0.9 in steps of 0.1, with a
        // pause of m_fadeInternval seconds between steps.
        for (float i = 0.1f; i < 1; i += 0.1f)
        {
            // Each renderer must have at least three materials, because index 2 is written. All
            // three get the same tint with the falling alpha.
            m_left.GetComponent<MeshRenderer>().materials[0].color = new Color(0.6356956f, 0.4198113f, 1, 1 - i);
            m_left.GetComponent<MeshRenderer>().materials[1].color = new Color(0.6356956f, 0.4198113f, 1, 1 - i);
            m_left.GetComponent<MeshRenderer>().materials[2].color = new Color(0.6356956f, 0.4198113f, 1, 1 - i);

            m_right.GetComponent<MeshRenderer>().materials[0].color = new Color(0.6356956f, 0.4198113f, 1, 1 - i);
            m_right.GetComponent<MeshRenderer>().materials[1].color = new Color(0.6356956f, 0.4198113f, 1, 1 - i);
            m_right.GetComponent<MeshRenderer>().materials[2].color = new Color(0.6356956f, 0.4198113f, 1, 1 - i);
            yield return new WaitForSeconds(m_fadeInternval);
        }

        Destroy(m_left.gameObject);
        Destroy(m_right.gameObject);
    }
}
