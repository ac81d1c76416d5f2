/*
 * When enabled, waits the shared start delay in scaled time, then hides the controller's cloned
 * snake and activates the large snake object in its place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level02Level : MonoBehaviour {

    public GameController m_gameController;

    public GameObject m_largeSnake;

	void OnEnable () {
        StartCoroutine(SetLevel());
	}

    IEnumerator SetLevel()
    {
        yield return new WaitForSeconds(Utilidades.startLevelTime);

        m_gameController._clonedSnake.gameObject.SetActive(false);

        m_largeSnake.SetActive(true);
    }
}
