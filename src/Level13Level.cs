/*
 * Sets up an underwater level. It changes global gravity to m_gravity. After the start delay it
 * hides the snake, turns the water on, moves the snake to a random x across the top of the view,
 * and shows it after a random delay. Alongside this, it spawns m_totalFakes fake snakes and
 * m_totalObs obstacles at their own intervals. Disabling the object restores the default gravity.
 */
using System.Collections;
using UnityEngine;

public class Level13Level : MonoBehaviour
{
    public GameController   m_gameController;
    private Vector3         _topLeft;
    private Vector3         _topRight;
    public float            m_randMinSnek;
    public float            m_randMaxSnek;
    public GameObject[]     m_cubes;
    public GameObject       m_stick;
    public GameObject       m_fakeSnake;
    public int              m_totalFakes;
    public int              m_totalObs;
    public float            m_spawnTime;
    public float            m_spawnTimeObs;
    public Vector3          m_gravity;
    public GameObject       m_water;

    void    OnEnable()
    {
        // Physics.gravity is global, so this affects every body in the scene until it is reset.
        Physics.gravity = m_gravity;
        _topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 10f));
        // Only the x values of the two top viewport corners, taken at depth 10, are used, as the
        // spawn range.
        _topRight = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 10f));
        StartCoroutine(SetTrueSnake());
        StartCoroutine(CreateObs());
        StartCoroutine(CreateFakes());
    }

    IEnumerator     SetTrueSnake()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        m_gameController._clonedSnake.gameObject.SetActive(false);
        m_water.SetActive(true);
        float randPos = UnityEngine.Random.Range(_topLeft.x, _topRight.x);
        m_gameController._clonedSnake.position = new Vector3(randPos, m_gameController._clonedSnake.position.y, m_gameController._clonedSnake.position.z);
        float randAppear = UnityEngine.Random.Range(m_randMinSnek, m_randMaxSnek);
        yield return (new WaitForSeconds(randAppear));
        m_gameController._clonedSnake.gameObject.SetActive(true);
    }

    IEnumerator         CreateFakes()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        for (int i = 0; i < m_totalFakes; i++)
        {
            float rand = UnityEngine.Random.Range(_topLeft.x, _topRight.x);
            // The template is moved before each clone is made, so each fake copies a new random x.
            m_fakeSnake.transform.position = new Vector3(rand, m_fakeSnake.transform.position.y, m_fakeSnake.transform.position.z);
            Transform clone = Instantiate(m_fakeSnake.transform, transform);
            clone.gameObject.SetActive(true);
            yield return (new WaitForSeconds(m_spawnTime));
        }
    }

    IEnumerator         CreateObs()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        for (int i = 0; i < m_totalObs; i++)
        {
            // Each obstacle is chosen with a coin flip, either a cube or the stick.
            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                // This picks an index from 0 to 2, so m_cubes needs at least three entries.
                int t = Random.Range(0, 3);
                Transform clone = Instantiate(m_cubes[t].transform, transform);
                clone.gameObject.SetActive(true);
            }
            else
            {
                Transform clone = Instantiate(m_stick.transform, transform);
                clone.gameObject.SetActive(true);
            }
            yield return (new WaitForSeconds(m_spawnTimeObs));
        }
    }

    void OnDisable()
    {
        // Resets gravity to the shared default y, with no x or z component.
        Physics.gravity = new Vector3(0f, Utilidades.defaultGravityY, 0f);
    }
}
