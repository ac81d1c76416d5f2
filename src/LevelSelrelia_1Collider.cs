/*
 * Reports OnSnakeFinish once, on the first StartFake or EndFake entry; later entries are ignored.
 */
using UnityEngine;

public class LevelSelrelia_1Collider : MonoBehaviour {

	public LevelSelrelia_1 level;

	private bool _isDone;

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "StartFake" || col.gameObject.tag == "EndFake")
		{
			if (!_isDone)
			{
				_isDone = true;

				level.OnSnakeFinish();
			}
		}
	}
}
