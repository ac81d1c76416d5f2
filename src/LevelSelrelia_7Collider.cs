/*
 * Calls SnakesFinalFall once, on the first StartSnake or EndSnake entry, to restore default
 * gravity.
 */
using UnityEngine;

public class LevelSelrelia_7Collider : MonoBehaviour
{
    public LevelSelrelia_7 level;

    private bool _isDone;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "StartSnake" || col.gameObject.tag == "EndSnake")
        {
            if (!_isDone)
            {
                _isDone = true;

                level.SnakesFinalFall();
            }
        }
    }
}
