using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelrelia_6 : MonoBehaviour
{
    public float m_speed;

    private int m_triggerIndex;

    // Use this for initialization
    void OnEnable()
    {
        m_triggerIndex = 0;
        StartCoroutine(StartLevel());
    }

    void OnDisable()
    {
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
    }

    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(Utilidades.startLevelTime);
    }

    public void OnSnakeTrigger()
    {
        if (m_triggerIndex == 0 || m_triggerIndex == 2)
        {
            Physics.gravity = new Vector3(m_speed, Utilidades.defaultGravityY, 0);
            m_triggerIndex++;
        }
        else if (m_triggerIndex == 1)
        {
            Physics.gravity = new Vector3(-m_speed, Utilidades.defaultGravityY, 0);
            m_triggerIndex++;
        }
    }
}
