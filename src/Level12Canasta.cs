/*
 * Runs a level in which fake snakes are spawned at fixed intervals along a moving x position until
 * a random moment. At that moment spawning stops, the real snake is shown, and after
 * m_waitTimeOpen the left and right halves rotate open. SetSnake hides the snake after the start
 * delay, so the random opening time should fall after that delay.
 */
using System.Collections;
using UnityEngine;

public class Level12Canasta : MonoBehaviour
{
    public GameController       m_gameController;
    private bool                _shouldCreate;
    public GameObject           m_fakeSnake;
    public float                _spawnTime;
    public int                  _randMin;
    public int                  _randMax;
    public float                _offset;
    public float                m_waitTimeOpen;
    public Rigidbody            _leftRigid;
    public Rigidbody            _rightRigid;
    public float                m_speed;
    public Vector3              m_degreesLeft;
    public Vector3              m_degreesRight;


    void    OnEnable()
    {
        _shouldCreate = true;
        // Adding 1 makes _randMax reachable with the int overload.
        int t = Random.Range(_randMin, _randMax + 1);
        StartCoroutine(SetSnake());
        // t is in whole seconds.
        Invoke("InvokeOpen", t);
        StartCoroutine(CreateFakes());
    }

    IEnumerator     SetSnake()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        m_gameController._clonedSnake.gameObject.SetActive(false);
    }

    IEnumerator     CreateFakes()
    {
        yield return (new WaitForSeconds(_spawnTime));
        // The flag is checked only after each wait, so a clone made just before InvokeOpen can
        // still appear.
        while (_shouldCreate)
        {
            Transform clone = Instantiate(m_fakeSnake.transform, transform.parent);
            clone.gameObject.SetActive(true);
            yield return (new WaitForSeconds(_spawnTime));
            // The template is moved after each spawn, so successive fakes step along x by _offset.
            // The move persists on the template itself.
            m_fakeSnake.transform.position = new Vector3(m_fakeSnake.transform.position.x + _offset, m_fakeSnake.transform.position.y, m_fakeSnake.transform.position.z);
        }
    }

    public void     InvokeOpen()
    {
        // Clearing the flag ends the spawn loop at its next check.
        _shouldCreate = false;
        StartCoroutine(Rotate());
    }

    IEnumerator     Rotate()
    {
        m_gameController._clonedSnake.gameObject.SetActive(true);
        yield return (new WaitForSeconds(m_waitTimeOpen));

        Quaternion targetQuatLeft = Quaternion.Euler(m_degreesLeft);
        Quaternion targetQuatRight = Quaternion.Euler(m_degreesRight);
        // Only the left half's angle ends the loop. If the right half needs a larger turn at the
        // same speed, it stops short of its target.
        while (Quaternion.Angle(_leftRigid.rotation, targetQuatLeft) != 0)
        {
            _leftRigid.MoveRotation(Quaternion.RotateTowards(_leftRigid.rotation, targetQuatLeft, Time.deltaTime * m_speed));
            _rightRigid.MoveRotation(Quaternion.RotateTowards(_rightRigid.rotation, targetQuatRight, Time.deltaTime * m_speed));
            yield return (new WaitForFixedUpdate());
        }
    }
}
