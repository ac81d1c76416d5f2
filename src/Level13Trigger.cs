/*
 * When the StartSnake object enters this trigger, hides the water and resets gravity to its
 * default.
 */
using UnityEngine;

public class Level13Trigger : MonoBehaviour
{
    public GameObject   m_water;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("StartSnake"))
        {
            m_water.SetActive(false);
            Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
        }
    }
}
