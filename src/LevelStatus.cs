/*
 * Holds a level number on a level object, set in the editor.
 */
using UnityEngine;

public class LevelStatus : MonoBehaviour {

    public int m_levelID;
}
