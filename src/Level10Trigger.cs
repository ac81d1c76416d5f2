/*
 * When an object tagged StartFake enters this trigger, waits a random delay, destroys that
 * object's grandparent, and spawns an active smoke copy where the object was.
 */
using System.Collections;
using UnityEngine;

public class Level10Trigger : MonoBehaviour
{
    public GameObject   m_smoke;
    public float        m_minDelay;
    public float        m_maxDelay;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "StartFake")
        {
            StartCoroutine(KillAndSmoke(other.gameObject));
        }
    }

    IEnumerator     KillAndSmoke(GameObject snake)
    {
        float   rand = UnityEngine.Random.Range(m_minDelay, m_maxDelay);

        yield return (new WaitForSeconds(rand));

        // The entering collider sits two levels below the object that is removed.
        Destroy(snake.transform.parent.parent.gameObject);
        GameObject smoke = Instantiate(m_smoke, transform.parent);
        // The smoke is placed using the position read after the grandparent is destroyed. Destroy
        // takes effect at the end of the frame, so that position is still valid.
        smoke.transform.position = snake.transform.position;
        smoke.SetActive(true);
    }
}
