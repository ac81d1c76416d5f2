/*
 * Starts and ends levels. Awake reads every Level from the Levels.xml text. OnGameStart ends the
 * level before, resets gravity, clones the snake with that level's position, rotation, size,
 * bounce and friction, places and sizes the tube, turns on the one level object whose LevelStatus
 * matches and shows the game screen. Level scripts read the clone, its first segment and the
 * playing flag from here; OnLevelLost plays the error sound and shows the results.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class GameController : MonoBehaviour {

    public UIController m_uiController;
    public SoundPlayer m_soundPlayer;
    public DataController m_dataController;
    public GameObject m_snake;
    public GameObject m_tube;
    public LevelStatus[] m_levels;
    public TextAsset m_levelsXml;

    internal Transform _clonedSnake;
    internal Transform _startSnake;
    internal bool _isPlaying;
    private Level[] _levelSettings;

    private void Awake()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(Level[]), new XmlRootAttribute("Levels"));
        _levelSettings = (Level[])serializer.Deserialize(new StringReader(m_levelsXml.text));
    }

    public void OnGameStart(int level)
    {
        if (_clonedSnake)
        {
            Destroy(_clonedSnake.gameObject);
        }
        foreach (LevelStatus levelObject in m_levels)
        {
            levelObject.gameObject.SetActive(false);
        }
        Physics.gravity = new Vector3(0, Utilidades.defaultGravityY, 0);

        Level settings = Array.Find(_levelSettings, l => l.id == level);
        _clonedSnake = Instantiate(m_snake.transform, m_snake.transform.parent);
        _clonedSnake.position = ParseVector(settings.pos);
        _clonedSnake.eulerAngles = ParseVector(settings.rot);
        _clonedSnake.localScale = Vector3.one * settings.sizeSnake;
        _clonedSnake.gameObject.SetActive(true);
        foreach (Collider segment in _clonedSnake.gameObject.GetComponentsInChildren<Collider>())
        {
            segment.material.bounciness = settings.bounce;
            segment.material.dynamicFriction = settings.friction;
            segment.material.staticFriction = settings.friction;
        }
        _startSnake = _clonedSnake.GetChild(0);
        m_tube.transform.position = ParseVector(settings.posTub);
        m_tube.transform.localScale = Vector3.one * settings.sizeTub;

        foreach (LevelStatus levelObject in m_levels)
        {
            if (levelObject.m_levelID == level)
            {
                levelObject.gameObject.SetActive(true);
            }
        }
        _isPlaying = true;
        m_uiController.UISelecLevel(false);
        m_uiController.UIGame(true);
    }

    public void OnLevelLost()
    {
        m_soundPlayer.PlayError();
        m_uiController.UIGameResult(true);
    }

    /// <summary>
    /// Reads "x,y,z" as written in Levels.xml.
    /// </summary>
    private static Vector3 ParseVector(string text)
    {
        string[] parts = text.Split(',');
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
    }
}
