/*
 * Forwards a snake-end entry to OnSnakeTrigger only once; this instance never reports again.
 */
using UnityEngine;

public class LevelSelrelia_6Collider : MonoBehaviour
{
    public LevelSelrelia_6 level;

    private bool _isDone;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "StartSnake" || col.gameObject.tag == "EndSnake")
        {
            if (!_isDone)
            {
                _isDone = true;

                level.OnSnakeTrigger();
            }
        }
    }
}
