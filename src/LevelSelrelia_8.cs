/*
 * Drops snakes one at a time, with the real snake hidden among the decoys. After the start delay
 * it moves the cloned snake to decoy 0's position, picks the real snake's turn, sets gravity, and
 * shows decoy 0. Each bottom trigger calls LaunchNextSnake, which hides the current decoy, flips a
 * random X sign, and shows either the next decoy or the cloned snake. ChangeGravity restores
 * default gravity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelrelia_8 : MonoBehaviour
{
    public GameController m_gameController;

    public GameObject[] m_snakes;

    public float m_speed;

    private int _realSnakeIndex;
    private int _snakesCount;

    // Use this for initialization
    void OnEnable()
    {
        _snakesCount = 0;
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
        m_gameController._clonedSnake.position = m_snakes[0].transform.position;

        // Slot 0 always goes first as a decoy, so the real turn starts at 1. With four snakes it
        // is 1, 2 or 3.
        _realSnakeIndex = Random.Range(1, m_snakes.Length);

        // Y is the default gravity with its sign flipped.
        Physics.gravity = new Vector3(m_speed, -Utilidades.defaultGravityY, 0);

		m_snakes[0].SetActive(true);
    }

    public void ChangeGravity()
    {
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
    }

    public void LaunchNextSnake()
    {
        m_snakes[_snakesCount].SetActive(false);

        _snakesCount++;

        int random = Random.Range(0, 2);

        switch (random)
        {
            case 0:
                Physics.gravity = new Vector3(-m_speed, -Utilidades.defaultGravityY, 0);
                break;
            case 1:
                Physics.gravity = new Vector3(m_speed, -Utilidades.defaultGravityY, 0);
                break;
        }

        // On the real turn the cloned snake appears instead of m_snakes at that slot.
        if (_snakesCount == _realSnakeIndex)
        {
            m_gameController._clonedSnake.gameObject.SetActive(true);
        }
        else
        {
            m_snakes[_snakesCount].SetActive(true);
        }
    }
}
