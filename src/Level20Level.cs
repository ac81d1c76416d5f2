/*
 * At level start, picks one of two obstacles at random to hold fixed and leaves the other to
 * physics. After a short delay it shows a level pop-up and spins it every frame. Update hides the
 * pop-up and its two parents once the game controller reports that play has stopped.
 */
using System.Collections;
using UnityEngine;

public class Level20Level : MonoBehaviour {

    public GameController m_gameController;
    public Rigidbody m_obstacle1;
    public Rigidbody m_obstacle2;
    public GameObject m_levelPU;
    public RectTransform m_levelPURect;
    public float m_rotateSpeed;
    public bool m_isClockwise;

    private void OnEnable()
    {
        // Range(0, 2) yields 0 or 1, so each obstacle has an even chance of being the kinematic
        // one.
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            m_obstacle1.isKinematic = true;
            m_obstacle2.isKinematic = false;
        }
        else
        {
            m_obstacle1.isKinematic = false;
            m_obstacle2.isKinematic = true;
        }
        StartCoroutine(SetLevel());
    }

    IEnumerator SetLevel()
    {
        yield return new WaitForSeconds(Utilidades.startLevelTime);
        // The grandparent and parent are turned on too, because a child stays hidden while any
        // ancestor is inactive.
        m_levelPU.transform.parent.parent.gameObject.SetActive(true);
        m_levelPU.transform.parent.gameObject.SetActive(true);
        m_levelPU.SetActive(true);
        StartCoroutine(RotateShadow());
    }

    IEnumerator RotateShadow()
    {
        // Runs once per frame by starting a new copy of itself after each step. The turn is scaled
        // by deltaTime, so m_rotateSpeed is in degrees per second.
        yield return new WaitForEndOfFrame();
        if (m_isClockwise)
        {
            m_levelPURect.Rotate(Vector3.back * Time.deltaTime * m_rotateSpeed);
        }
        else
        {
            m_levelPURect.Rotate(Vector3.forward * Time.deltaTime * m_rotateSpeed);
        }
        StartCoroutine(RotateShadow());
    }

    private void Update()
    {
        if (!m_gameController._isPlaying && m_levelPU.activeSelf)
        {
            m_levelPU.transform.parent.parent.gameObject.SetActive(false);
            m_levelPU.transform.parent.gameObject.SetActive(false);
            m_levelPU.SetActive(false);
        }
    }
}
