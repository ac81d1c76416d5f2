/*
 * After the start delay it hides the cloned snake and waits m_waitTime. It then sets diagonal
 * gravity, with m_force on both X and Y. The fake snake goes to spawn child 0 or 1, and the real
 * snake goes to the next child, wrapping around. Both are shown together with the explosion. Fall,
 * sent by the trigger, restores default gravity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelrelia_4 : MonoBehaviour
{
    public GameController m_gameController;

    public GameObject m_fakeSnake;
    public GameObject m_explosion;

    public GameObject m_randomSnakesPos;

    public float m_waitTime;
    public float m_force;

    // Use this for initialization
    void OnEnable()
    {
        StartCoroutine(StartLevel());
    }

    void OnDisable()
    {
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
    }

    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(Utilidades.startLevelTime);

        m_gameController._clonedSnake.gameObject.SetActive(false);

        yield return new WaitForSeconds(m_waitTime);

        Physics.gravity = new Vector3(m_force, m_force, 0);

        int  random = Random.Range(0, 2);

        m_fakeSnake.transform.position = m_randomSnakesPos.transform.GetChild(random).position;
        m_fakeSnake.transform.eulerAngles = m_randomSnakesPos.transform.GetChild(random).eulerAngles;

        // Wraps by child count. With two children, a pick of 0 puts the real snake at child 1, and
        // a pick of 1 puts it at child 0, so they never share a point.
        m_gameController._clonedSnake.position = m_randomSnakesPos.transform.GetChild((random + 1) % m_randomSnakesPos.transform.childCount).position;
        m_gameController._clonedSnake.eulerAngles = m_randomSnakesPos.transform.GetChild((random + 1) % m_randomSnakesPos.transform.childCount).eulerAngles;

        m_fakeSnake.SetActive(true);
        m_gameController._clonedSnake.gameObject.SetActive(true);
        m_explosion.SetActive(true);
    }

    public void Fall()
    {
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
    }
}
