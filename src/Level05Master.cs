/*
 * Runs a level's scripted sequence: after the level start delay, it hides the cloned snake and
 * then spins this body around a circle for a random number of physics steps. At two points along
 * the way it starts the circle-and-open routine on the left egg and then on the right egg. Finally
 * it rotates its own two halves open. A random slot from 0 to 2 decides when the snake is shown:
 * at once, when the left egg starts, or when the right egg starts.
 */
using System.Collections;
using UnityEngine;

public class Level05Master : MonoBehaviour
{
    public GameController               m_gameController;
    public Level05Slave                 m_leftEgg;
    public Level05Slave                 m_rightEgg;
    public float                        m_startTime;
    private float                       _randTotal;
    private Rigidbody                   _thisRigid;
    public float                        m_minTime;
    public float                        m_maxTime;
    public float                        m_circleSpeed;
    public float                        m_randNext;
    private int                         _randPos;
    public Rigidbody                    m_left;
    public Rigidbody                    m_right;
    public float                        m_speed;
    public Vector3                      m_degreesLeft;
    public Vector3                      m_degreesRight;

    void    OnEnable()
    {
        _thisRigid = gameObject.GetComponent<Rigidbody>();
        StartCoroutine(SetLevel());
    }

    IEnumerator    SetLevel()
    {
        yield return (new WaitForSecondsRealtime(Utilidades.startLevelTime));
        m_gameController._clonedSnake.gameObject.SetActive(false);
        // Random.Range with ints excludes the upper bound, so this picks 0, 1 or 2, one value for
        // each reveal point.
        _randPos = UnityEngine.Random.Range(0, 3);
        if (_randPos == 0)
        {
            m_gameController._clonedSnake.gameObject.SetActive(true);
        }
        // Converts a random duration in seconds into a count of fixed steps. For example, 2 to 4
        // seconds with a fixedDeltaTime of 0.02 gives 100 to 200 steps. The value is kept in
        // _randTotal so the eggs can be given the remaining step count.
        float random = UnityEngine.Random.Range(m_minTime, m_maxTime) / Time.fixedDeltaTime;
        _randTotal = random;
        StartCoroutine(Open(random));
    }

    IEnumerator     Open(float random)
    {
        yield return (new WaitForSeconds(m_startTime));
        float           radius = -1.8f;
        Vector3         centre = new Vector3(0f, 3f, 0f);
        // The starting angle in radians is taken from the current x coordinate, so the circle
        // starts wherever that value puts it.
        float           angle = _thisRigid.position.x;
       

        for (int i = 0; i < (int)random; i++)
        {

            angle += m_circleSpeed * Time.deltaTime;
            var offset = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * radius;

            _thisRigid.MovePosition(centre + offset);

            // This is the step at which the left egg starts. With m_randNext 1 and a delta of
            // 0.02, that is step 50.
            if (i == (int)(m_randNext / Time.deltaTime))
            {
                if (_randPos == 1)
                {
                    m_gameController._clonedSnake.gameObject.SetActive(true);
                }
                // The egg gets the total steps minus the steps already spent, so it finishes
                // circling at about the same step as this object.
                StartCoroutine(m_leftEgg.Open(_randTotal - m_randNext / Time.deltaTime));
            }
            if (i == (int)((m_randNext * 2f) / Time.deltaTime))
            {
                if (_randPos == 2)
                {
                    m_gameController._clonedSnake.gameObject.SetActive(true);
                }
                // The right egg starts at twice the left egg's delay and is given correspondingly
                // fewer steps.
                StartCoroutine(m_rightEgg.Open(_randTotal - (m_randNext * 2f) / Time.deltaTime));
            }
            yield return (new WaitForFixedUpdate());
        }
        Quaternion  targetQuatLeft = Quaternion.Euler(m_degreesLeft);
        Quaternion  targetQuatRight = Quaternion.Euler(m_degreesRight);

        // RotateTowards clamps at the target, so each half eventually reaches an angle of exactly
        // 0 and the loop ends once both have arrived.
        while (Quaternion.Angle(m_left.rotation, targetQuatLeft) != 0 || Quaternion.Angle(m_right.rotation, targetQuatRight) != 0)
        {
            m_left.MoveRotation(Quaternion.RotateTowards(m_left.rotation, targetQuatLeft, Time.deltaTime * m_speed));
            m_right.MoveRotation(Quaternion.RotateTowards(m_right.rotation, targetQuatRight, Time.deltaTime * m_speed));
            yield return (new WaitForFixedUpdate());
        }
    }
}
