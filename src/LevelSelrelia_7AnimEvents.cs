/*
 * Forwards animation events from a ball's animator to the level, passing the event's index
 * unchanged.
 */
using UnityEngine;

public class LevelSelrelia_7AnimEvents : MonoBehaviour {

	public LevelSelrelia_7 level;

	public void OnEmptyEggOpen(int index)
	{
		level.FallNextSnake(index);
	}

	public void OnEggClose(int index)
	{
		level.OnEggClose(index);
	}

	public void OnStep1Finish()
	{
		level.AnimStep1NextBall();
	}

	public void OnStep2Finish(int index)
	{
		level.FreeSnake(index);
	}
}
