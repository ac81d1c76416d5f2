/*
 * ComeBack hides the rat, makes the wall solid, and adds a sideways gravity component of
 * m_antegravedadLeft. Disabling restores default vertical gravity.
 */
using UnityEngine;

public class LevelSelrelia_3 : MonoBehaviour
{
    public GameController m_gameController;

    public GameObject m_rat;
    public BoxCollider m_wall;

    public float m_antegravedadLeft;

    public void ComeBack()
    {
        m_rat.SetActive(false);

        m_wall.isTrigger = false;

        Physics.gravity = new Vector3(m_antegravedadLeft, Utilidades.defaultGravityY, 0);
    }

    void OnDisable()
    {
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);
    }
}
