/*
 * Sweeps this balloon back and forth across the top of the view for ever. After a random delay, an
 * impulse explosion is applied to the ball. If the ball hits the balloon, the balloon is replaced
 * by a particle effect, the loss object is hidden, and the balloon is destroyed.
 */
using System.Collections;
using UnityEngine;

public class Level14Ballon : MonoBehaviour
{
    public GameObject   m_particle;
    public GameObject   m_loss;
    private Rigidbody   _thisRigid;
    public float        m_moveSpeed;
    private Vector3     _topLeft;
    private Vector3     _topRight;
    public Rigidbody    m_ball;
    public float        m_randMin;
    public float        m_randMax;
    public float        m_force;
    public float        m_radius;
    public float        m_lift;
    public Vector3      m_exPos;

    void OnEnable()
    {
        _thisRigid = gameObject.GetComponent<Rigidbody>();
        _topLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 10f));
        _topRight = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 10f));
        StartCoroutine(SetLevel());
        float rand = UnityEngine.Random.Range(m_randMin, m_randMax);
        // This is the random delay in seconds before the ball is launched.
        Invoke("InvokeExplosion", rand);
    }

    IEnumerator         SetLevel()
    {

        // Only x moves toward the left edge. y and z are taken from the current position on every
        // step.
        while (Vector3.Distance(_thisRigid.position, new Vector3(_topLeft.x, _thisRigid.position.y, _thisRigid.position.z)) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards   (_thisRigid.position, new Vector3(_topLeft.x, _thisRigid.position.y, _thisRigid.position.z), Time.deltaTime * m_moveSpeed));
            yield return (new WaitForFixedUpdate());
        }
        // This extra step separates reaching the left edge from starting toward the right edge.
        yield return (new WaitForFixedUpdate());
        while (Vector3.Distance(_thisRigid.position, new Vector3(_topRight.x, _thisRigid.position.y, _thisRigid.position.z)) > 0)
        {
            _thisRigid.MovePosition(Vector3.MoveTowards(_thisRigid.position, new Vector3(_topRight.x, _thisRigid.position.y, _thisRigid.position.z), Time.deltaTime * m_moveSpeed));
            yield return (new WaitForFixedUpdate());
        }
        // Each pass restarts the routine, which keeps the balloon moving back and forth.
        StartCoroutine(SetLevel());
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            m_particle.transform.position = _thisRigid.position;
            m_particle.SetActive(true);
            m_loss.SetActive(false);
            Destroy(_thisRigid.gameObject);
        }
    }

    public void     InvokeExplosion()
    {
        // The impulse comes from the fixed point m_exPos. Its strength falls off over m_radius,
        // and it is lifted upward by m_lift.
        m_ball.AddExplosionForce(m_force, m_exPos, m_radius, m_lift, ForceMode.Impulse);
    }
}
