/*
 * Every entry of a fake snake end launches the next snake; there is no once-only guard.
 */
using UnityEngine;

public class LevelSelrelia_8ColliderBottom : MonoBehaviour
{
    public LevelSelrelia_8 level;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "StartFake" || col.gameObject.tag == "EndFake")
        {
            level.LaunchNextSnake();
        }
    }
}
