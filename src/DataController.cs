/*
 * Holds the saved level progress. Awake reads it from the save file under the persistent data
 * folder; with no file yet, it lists every level, unlocks those up to
 * Utilidades.initialUnlockLevel and writes the file.
 */
using System.IO;
using UnityEngine;

public class DataController : MonoBehaviour {

    public int m_totalLevels;

    internal LevelsData _jsonData;

    private void Awake()
    {
        string path = Path.Combine(Application.persistentDataPath, Utilidades.dataFileName);
        if (File.Exists(path))
        {
            _jsonData = JsonUtility.FromJson<LevelsData>(File.ReadAllText(path));
            return;
        }
        _jsonData = new LevelsData();
        _jsonData.Levels = new LevelData[m_totalLevels];
        for (int i = 0; i < m_totalLevels; i++)
        {
            _jsonData.Levels[i] = new LevelData();
            _jsonData.Levels[i].levelId = i + 1;
            _jsonData.Levels[i].isUnlocked = i + 1 <= Utilidades.initialUnlockLevel;
        }
        File.WriteAllText(path, JsonUtility.ToJson(_jsonData));
    }
}
