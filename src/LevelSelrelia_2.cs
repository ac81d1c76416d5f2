/*
 * On enable, sets vertical gravity to m_antegravedad at once. After the start delay it disables
 * every BoxCollider on the tube's direct children and places the cloned snake at a random child of
 * m_randomSnakesPos. Fall, sent by the Obstacle trigger, restores default gravity and re-enables
 * those colliders. OnDisable restores gravity only.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelrelia_2 : MonoBehaviour
{
    public GameController m_gameController;

    public GameObject m_randomSnakesPos;

    public float m_antegravedad;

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
        Physics.gravity = new Vector3(0, m_antegravedad, 0);

        yield return new WaitForSeconds(Utilidades.startLevelTime);

        // Only direct children are checked; children with no BoxCollider are skipped.
        for (int i = 0; i < m_gameController.m_tube.transform.childCount; i++)
        {
            BoxCollider thisCollider = m_gameController.m_tube.transform.GetChild(i).GetComponent<BoxCollider>();

            if (thisCollider != null)
            {
                thisCollider.enabled = false;
            }
        }

        // Picks any child index; m_randomSnakesPos must have at least one child for GetChild to
        // succeed.
        int random = Random.Range(0, m_randomSnakesPos.transform.childCount);

        m_gameController._clonedSnake.position = m_randomSnakesPos.transform.GetChild(random).position;
        m_gameController._clonedSnake.rotation = m_randomSnakesPos.transform.GetChild(random).rotation;
    }

    public void Fall()
    {
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);

        for (int i = 0; i < m_gameController.m_tube.transform.childCount; i++)
        {
            BoxCollider thisCollider = m_gameController.m_tube.transform.GetChild(i).GetComponent<BoxCollider>();

            if (thisCollider != null)
            {
                thisCollider.enabled = true;
            }
        }
    }
}
