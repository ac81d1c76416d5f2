/*
 * Restores default gravity on every fake or real snake-end entry; there is no once-only guard.
 */
using UnityEngine;

public class LevelSelrelia_8Collider : MonoBehaviour
{
    public LevelSelrelia_8 level;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "StartFake" || col.gameObject.tag == "EndFake" || col.gameObject.tag == "StartSnake" || col.gameObject.tag == "EndSnake")
        {
            level.ChangeGravity();
        }
    }
}
