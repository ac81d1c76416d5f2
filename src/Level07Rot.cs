/*
 * Rotates this body about z without end. Each cycle lasts one second of fixed steps and turns the
 * body m_speed full turns, clockwise or anticlockwise as m_isClockwise chooses.
 */
using System.Collections;
using UnityEngine;

public class Level07Rot : MonoBehaviour
{
    private Rigidbody   _thisRigid;
    public float        m_speed;
    public bool         m_isClockwise;
    private Vector3     _clockwise = new Vector3(0, 0, -360f);
    private Vector3     _antiClockwise = new Vector3(0, 0, 360f);

    void OnEnable()
    {
        _thisRigid = gameObject.GetComponent<Rigidbody>();
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        // This is the number of fixed steps in one second, for example 50 at a step of 0.02.
        float lapse = 1f / Time.fixedDeltaTime;
        Vector3 increment = Vector3.zero;

        if (m_isClockwise)
        {
            // A full turn is split over those steps and scaled by speed. With 50 steps and a speed
            // of 1, each step turns 7.2°.
            increment = _clockwise / lapse * m_speed;
        }
        else
        {
            increment = _antiClockwise / lapse * m_speed;
        }

        for (float i = 0; i < lapse; i++)
        {
            Quaternion toAngle = Quaternion.Euler(transform.eulerAngles + increment);
            _thisRigid.MoveRotation(toAngle);
            yield return (new WaitForFixedUpdate());
        }
        // Restarting recomputes lapse and increment, so changes made in the Inspector take effect
        // at the next cycle.
        StartCoroutine(Rotate());
    }
}
