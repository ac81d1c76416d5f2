/*
 * Swings gravity sideways on each snake trigger report while keeping default Y. Calls 0 and 2 set
 * X to +m_speed, and calls 1 and 3 set X to -m_speed. From the fifth call on nothing changes.
 * StartLevel only waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSelrelia_5 : MonoBehaviour
{
    public float m_speed;

    private int _triggerIndex;

    // Use this for initialization
    void OnEnable()
    {
        _triggerIndex = 0;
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
        // _triggerIndex stops at 4, after which neither branch matches.
        if (_triggerIndex == 0 || _triggerIndex == 2)
        {
            Physics.gravity = new Vector3(m_speed, Utilidades.defaultGravityY, 0);
            _triggerIndex++;
        }
        else if (_triggerIndex == 1 || _triggerIndex == 3)
        {
            Physics.gravity = new Vector3(-m_speed, Utilidades.defaultGravityY, 0);
            _triggerIndex++;
        }
    }
}
