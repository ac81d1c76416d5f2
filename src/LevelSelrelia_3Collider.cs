/*
 * Calls the level's ComeBack only once, on the first entry of an object tagged Obstacle.
 */
using UnityEngine;

public class LevelSelrelia_3Collider : MonoBehaviour {

	public LevelSelrelia_3 level;

	private bool _isDone;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Obstacle")
        {
            if (!_isDone)
            {
                _isDone = true;

                level.ComeBack();
            }
        }
    }
}
