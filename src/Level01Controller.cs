/*
 * Shows the tutorial and puts the hand animator in its Idle state on enable. After the shared
 * start delay it pins the snake's start with a CharacterJoint, hiding the cloned snake while the
 * joint is added and then showing it again. Disabling hides the tutorial and destroys the joint,
 * so the next enable starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level01Controller : MonoBehaviour {

    public GameController m_gameController;

    private CharacterJoint _thisJoint;

    public GameObject m_tutorial;
    public Animator m_hand;

    void OnEnable () {
        m_tutorial.SetActive(true);
        m_hand.SetTrigger("Idle");
        StartCoroutine(SetLevel());
	}

    IEnumerator SetLevel()
    {
        // Unscaled time, so this delay still runs when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(Utilidades.startLevelTime);

        m_gameController._clonedSnake.gameObject.SetActive(false);

        _thisJoint = m_gameController._startSnake.gameObject.AddComponent<CharacterJoint>();
        _thisJoint.enablePreprocessing = false;
        _thisJoint.enableProjection = true;
        _thisJoint.projectionDistance = 0.018f;
        _thisJoint.projectionAngle = 45;
        _thisJoint.axis = new Vector3(0, 1, 0);

        m_gameController._clonedSnake.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        if (m_tutorial.activeSelf)
        {
            m_tutorial.SetActive(false);
        }

        if (_thisJoint)
        {
            Destroy(_thisJoint);
        }
    }
}
