/*
 * Runs a decoy sequence before the real snake appears. After the start delay it hides the cloned
 * snake. It then drops a first fake snake from one of four side points, turning gravity horizontal
 * with a sign that depends on the side. When the trigger reports it finished, a second fake drops
 * from the other row. After that, the real snake drops from one of two top points under normal
 * gravity. Physics.gravity is global, so every exit path restores the default vertical value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelrelia_1 : MonoBehaviour
{
    public GameController m_gameController;

    public GameObject m_fakeSnake;
    public GameObject m_fakeSnake2;

    public Transform m_posTopLeft;
    public Transform m_posTopRight;
    public Transform m_posLeftTop;
    public Transform m_posLeftBottom;
    public Transform m_posRightTop;
    public Transform m_posRightBottom;

    public float waitTime;
    /// <summary>
    /// Kept so StartSecondSnake can choose a point in the other row.
    /// </summary>
    private int random;
    /// <summary>
    /// 0 until the first fake finishes; any later call to OnSnakeFinish goes to the real-snake
    /// branch.
    /// </summary>
    private int snakeIndex;

    // Use this for initialization
    void OnEnable()
    {
        snakeIndex = 0;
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

        yield return new WaitForSeconds(waitTime);

        // 0 to 3: left-top, right-top, left-bottom, right-bottom.
        random = Random.Range(0, 4);

        switch (random)
        {
            case 0:
                m_fakeSnake.transform.position = m_posLeftTop.position;
                // Left points use -90 and right points use +90; the gravity X sign is paired to
                // match.
                m_fakeSnake.transform.eulerAngles = new Vector3(0, 0, -90);
                Physics.gravity = new Vector3(-Utilidades.defaultGravityY, 0, 0);
                break;
            case 1:
                m_fakeSnake.transform.position = m_posRightTop.position;
                m_fakeSnake.transform.eulerAngles = new Vector3(0, 0, 90);
                Physics.gravity = new Vector3(Utilidades.defaultGravityY, 0, 0);
                break;
            case 2:
                m_fakeSnake.transform.position = m_posLeftBottom.position;
                m_fakeSnake.transform.eulerAngles = new Vector3(0, 0, -90);
                Physics.gravity = new Vector3(-Utilidades.defaultGravityY, 0, 0);
                break;
            case 3:
                m_fakeSnake.transform.position = m_posRightBottom.position;
                m_fakeSnake.transform.eulerAngles = new Vector3(0, 0, 90);
                Physics.gravity = new Vector3(Utilidades.defaultGravityY, 0, 0);
                break;
        }

        m_fakeSnake.SetActive(true);
    }

    public void OnSnakeFinish()
    {
        if (snakeIndex == 0)
        {
            m_fakeSnake.SetActive(false);

            snakeIndex++;
            StartCoroutine(StartSecondSnake());
        }
        else
        {
            m_fakeSnake2.SetActive(false);

            StartCoroutine(StartTrueSnake());
        }
    }

    IEnumerator StartSecondSnake()
    {
        yield return new WaitForSeconds(waitTime);

        int random2;

        // Top picks (0, 1) lead to a bottom pick (2, 3), and bottom picks lead to a top pick. For
        // example, 1 (right-top) gives 2 or 3.
        if (random == 0 || random == 1)
        {
            random2 = Random.Range(2, 4);
        }
        else
        {
            random2 = Random.Range(0, 2);
        }

        switch (random2)
        {
            case 0:
                m_fakeSnake2.transform.position = m_posLeftTop.position;
                m_fakeSnake2.transform.eulerAngles = new Vector3(0, 0, -90);
                Physics.gravity = new Vector3(-Utilidades.defaultGravityY, 0, 0);
                break;
            case 1:
                m_fakeSnake2.transform.position = m_posRightTop.position;
                m_fakeSnake2.transform.eulerAngles = new Vector3(0, 0, 90);
                Physics.gravity = new Vector3(Utilidades.defaultGravityY, 0, 0);
                break;
            case 2:
                m_fakeSnake2.transform.position = m_posLeftBottom.position;
                m_fakeSnake2.transform.eulerAngles = new Vector3(0, 0, -90);
                Physics.gravity = new Vector3(-Utilidades.defaultGravityY, 0, 0);
                break;
            case 3:
                m_fakeSnake2.transform.position = m_posRightBottom.position;
                m_fakeSnake2.transform.eulerAngles = new Vector3(0, 0, 90);
                Physics.gravity = new Vector3(Utilidades.defaultGravityY, 0, 0);
                break;
        }

        m_fakeSnake2.SetActive(true);
    }

    IEnumerator StartTrueSnake()
    {
        yield return new WaitForSeconds(waitTime);

        int random2 = Random.Range(0, 2);

        switch (random2)
        {
            case 0:
                m_gameController._clonedSnake.position = m_posTopLeft.position;
                break;
            case 1:
                m_gameController._clonedSnake.position = m_posTopRight.position;
                break;
        }

        // Gravity goes back to vertical before the real snake is shown, so it falls normally.
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
        m_gameController._clonedSnake.gameObject.SetActive(true);
    }
}
