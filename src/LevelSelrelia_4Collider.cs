/*
 * Restores gravity through Fall once, when any fake or real snake end (tagged StartFake, EndFake,
 * StartSnake or EndSnake) first enters; later entries are ignored.
 */
using UnityEngine;

public class LevelSelrelia_4Collider : MonoBehaviour
{
    public LevelSelrelia_4 level;

    private bool _isDone;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "StartFake" || col.gameObject.tag == "EndFake" || col.gameObject.tag == "StartSnake" || col.gameObject.tag == "EndSnake")
        {
            if (!_isDone)
            {
                _isDone = true;

                level.Fall();
            }
        }
    }
}
