/*
 * Fades this sprite out in steps of 0.1 alpha, waiting m_fadeInternval between steps, and then
 * destroys the object.
 */
using System.Collections;
using UnityEngine;

public class Level10Fade : MonoBehaviour
{
    public float        m_fadeInternval;

    void    OnEnable()
    {
        StartCoroutine(Transparent());
    }

    IEnumerator     Transparent()
    {
        for (float i = 0.1f; i < 1.0f; i += 0.1f)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1.0f - i);
            yield return (new WaitForSeconds(m_fadeInternval));
        }
        Destroy(gameObject);
    }
}
