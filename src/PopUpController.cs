/*
 * Opens the pause pop-up by turning on its container and panel and firing the "Entry" trigger.
 * Closing only fires "Exit" and leaves both objects active.
 */
using UnityEngine;

using SG;

public class PopUpController : MonoBehaviour {

    public GameObject m_popUps;
    public GameObject m_pause;
    public Animator m_animationPause;

    public void PUPause(bool open)
    {
        if (open)
        {
            m_popUps.SetActive(true);
            m_pause.SetActive(true);
            m_animationPause.SetTrigger("Entry");
        }
        else
        {
            m_animationPause.SetTrigger("Exit");
        }
    }
}
