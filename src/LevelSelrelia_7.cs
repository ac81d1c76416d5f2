/*
 * After the start delay it hides the cloned snake and picks which ball index hides the real snake.
 * It then plays each ball's Play animation one at a time, in random order with no repeats. Each
 * animation's end event calls AnimStep1NextBall; when none remain, every ball gets Play2. Through
 * LevelSelrelia_7AnimEvents, the events show or hide the real snake or the decoy at the same
 * index. The first FreeSnake enables the snake colliders and tilts gravity, and the trigger later
 * restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelrelia_7 : MonoBehaviour
{
    public GameController m_gameController;

    public GameObject[] m_pokeballs;
    public GameObject[] m_snakes;
    public GameObject[] m_snakesCollider;

    public float m_speed;

    /// <summary>
    /// Indices of balls whose Play animation has not started yet.
    /// </summary>
    private List<int> _animStep1;
    private int _realSnakeIndex;

    private bool _isDone;

    // Use this for initialization
    void OnEnable()
    {
        _isDone = false;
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

        // m_snakes is indexed with the same ball index, so it must be at least as long as
        // m_pokeballs.
        _realSnakeIndex = Random.Range(0, m_pokeballs.Length);

        _animStep1 = new List<int>();

        for (int i = 0; i < m_pokeballs.Length; i++)
        {
            _animStep1.Add(i);
        }

        // With three balls the list starts as [0,1,2]. A pick of 1 plays ball 1 and leaves [0,2].
        int random = Random.Range(0, _animStep1.Count);

        m_pokeballs[_animStep1[random]].SetActive(true);
        m_pokeballs[_animStep1[random]].GetComponent<Animator>().SetTrigger("Play");

        _animStep1.RemoveAt(random);
    }

    public void FallNextSnake(int index)
    {
        if (index == _realSnakeIndex)
        {
            // Only X comes from the decoy; the cloned snake keeps its own Y and Z.
            m_gameController._clonedSnake.position = new Vector3(m_snakes[index].transform.position.x, m_gameController._clonedSnake.position.y, m_gameController._clonedSnake.position.z);
            m_gameController._clonedSnake.gameObject.SetActive(true);
        }
        else
        {
            m_snakes[index].SetActive(true);
        }
    }

	public void OnEggClose(int index)
	{
		if (index == _realSnakeIndex)
        {
			m_gameController._clonedSnake.gameObject.SetActive(false);
		}
		else
		{
			m_snakes[index].SetActive (false);
		}
	}

    public void AnimStep1NextBall()
    {
        if (_animStep1.Count > 0)
        {
            int random = Random.Range(0, _animStep1.Count);

            m_pokeballs[_animStep1[random]].SetActive(true);
            m_pokeballs[_animStep1[random]].GetComponent<Animator>().SetTrigger("Play");

            _animStep1.RemoveAt(random);
        }
        else
        {
            for (int i = 0; i < m_pokeballs.Length; i++)
            {
                m_pokeballs[i].GetComponent<Animator>().SetTrigger("Play2");
            }
        }
    }

    public void FreeSnake(int index)
    {
        if (index == _realSnakeIndex)
        {
			m_gameController._clonedSnake.gameObject.SetActive(true);
        }
        else
        {
            m_snakes[index].SetActive(true);
        }

		// Only the first freed snake enables the colliders and tilts gravity; later calls just
		// show their snake.
		if (!_isDone)
		{
			_isDone = true;

			for (int i = 0; i < m_snakesCollider.Length; i++)
			{
				m_snakesCollider[i].SetActive(true);
			}

			Physics.gravity = new Vector3(m_speed, -m_speed, 0);
		}
    }

    public void SnakesFinalFall()
    {
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
    }
}
