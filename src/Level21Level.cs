/*
 * After a short real-time delay, shows two bases and two balls. After a further random wait, it
 * hits one ball, picked at random, with an impulse explosion from a set point.
 */
using System.Collections;
using UnityEngine;

public class Level21Level : MonoBehaviour {

    public Rigidbody m_ballL;
    public Rigidbody m_ballR;
    public GameObject m_baseL;
    public GameObject m_baseR;
    public float m_randMin;
    public float m_randMax;
    public float m_force;
    public float m_radius;
    public float m_lift;
    public Vector3 m_exPosL;
    public Vector3 m_exPosR;

    private void OnEnable()
    {
        StartCoroutine(Explosion());
    }

    IEnumerator Explosion()
    {
        // A real-time wait ignores Time.timeScale. The later random wait is scaled by it.
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);
        m_baseL.SetActive(true);
        m_baseR.SetActive(true);
        m_ballL.gameObject.SetActive(true);
        m_ballR.gameObject.SetActive(true);
        int randSide = Random.Range(0, 2);
        // The float Random.Range includes both ends, so any wait from m_randMin to m_randMax
        // seconds can occur.
        float randEx = Random.Range(m_randMin, m_randMax);
        yield return new WaitForSeconds(randEx);
        if (randSide == 0)
        {
            // Impulse applies the whole force at once. m_lift shifts the apparent blast point to
            // add an upward push.
            m_ballL.AddExplosionForce(m_force, m_exPosL, m_radius, m_lift, ForceMode.Impulse);
        }
        else
        {
            m_ballR.AddExplosionForce(m_force, m_exPosR, m_radius, m_lift, ForceMode.Impulse);
        }
    }
}
