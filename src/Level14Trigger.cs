/*
 * Loses the level the first time the ball enters this trigger while the game is in play.
 */
using UnityEngine;

public class Level14Trigger : MonoBehaviour
{
    public GameController   m_gameController;

    void OnTriggerEnter(Collider other)
    {
        if (m_gameController._isPlaying && other.tag.Equals("Ball"))
        {
            // _isPlaying is cleared first, so a second entry cannot call OnLevelLost again.
            m_gameController._isPlaying = false;
            m_gameController.OnLevelLost();
        }
    }
}
