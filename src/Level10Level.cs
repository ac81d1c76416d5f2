/*
 * Sets up a level with one real snake and an endless stream of fake ones. After the start delay,
 * the cloned snake is hidden, moved to a random x across the top of the view, and shown again
 * after a random delay. Starting at the same delay, a clone of the fake snake is made every
 * m_spawnTime.
 */
using System.Collections;
using UnityEngine;

public class Level10Level : MonoBehaviour
{
    public GameController       m_gameController;
    private Vector3             _topLeft;
    private Vector3             _topRight;
    public float                m_randMinSnek;
    public float                m_randMaxSnek;
    public GameObject           m_fakeSnake;
    public float                m_spawnTime;

    void    OnEnable()
    {
        // Converts the top-left and top-right corners of the viewport, at depth 10, into world
        // points. Only their x values are used, as the spawn range.
        _topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 10f));
        _topRight = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 10f));
        StartCoroutine(SetTrueSnake());
        // Invoke is needed here to delay the start of the fakes by the level start time.
        Invoke("InvokeFakes", Utilidades.startLevelTime);
    }

    IEnumerator     SetTrueSnake()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        m_gameController._clonedSnake.gameObject.SetActive(false);
        float randPos = UnityEngine.Random.Range(_topLeft.x, _topRight.x);
        // Only x changes, so the snake keeps its height and depth.
        m_gameController._clonedSnake.position = new Vector3(randPos, m_gameController._clonedSnake.position.y, m_gameController._clonedSnake.position.z);
        float randAppear = UnityEngine.Random.Range(m_randMinSnek, m_randMaxSnek);
        yield return (new WaitForSeconds(randAppear));
        m_gameController._clonedSnake.gameObject.SetActive(true);
    }

    public void         InvokeFakes()
    {
        StartCoroutine(CreateFakes());
    }

    IEnumerator         CreateFakes()
    {
        float rand = UnityEngine.Random.Range(_topLeft.x, _topRight.x);
        m_fakeSnake.transform.position = new Vector3(rand, m_fakeSnake.transform.position.y, m_fakeSnake.transform.position.z);
        // Each clone is parented under this object.
        Transform clone = Instantiate(m_fakeSnake.transform, transform);
        clone.gameObject.SetActive(true);
        yield return (new WaitForSeconds(m_spawnTime));
        // Each call starts the next one, so fakes keep coming for as long as this object runs
        // coroutines.
        StartCoroutine(CreateFakes());
    }
}
