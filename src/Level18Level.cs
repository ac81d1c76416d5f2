/*
 * After the start delay, hides the cloned snake, moves it to a random x between the left edge of
 * the view and _topRight.x, and shows it again after a random number of whole seconds.
 */
using System.Collections;
using UnityEngine;

public class Level18Level : MonoBehaviour
{
    public GameController   m_gameController;
    private Vector3         _topLeft;
    /// <summary>
    /// Unlike _topLeft, this point is not computed from the camera. It is a value set on the
    /// component.
    /// </summary>
    public Vector3          _topRight;
    public int              randMin;
    public int              randMax;

    void OnEnable()
    {
        _topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 10f));
        StartCoroutine(SetLevel());
    }

    IEnumerator         SetLevel()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        m_gameController._clonedSnake.gameObject.SetActive(false);
        float randPos = UnityEngine.Random.Range(_topLeft.x, _topRight.x);
        m_gameController._clonedSnake.position = new Vector3(randPos, m_gameController._clonedSnake.position.y, m_gameController._clonedSnake.position.z);
        // Adding 1 makes randMax reachable. For example, 2 and 4 give a delay of 2, 3 or 4
        // seconds.
        int rand = UnityEngine.Random.Range(randMin, randMax + 1);
        yield return (new WaitForSeconds(rand));
        m_gameController._clonedSnake.gameObject.SetActive(true);
    }
}
