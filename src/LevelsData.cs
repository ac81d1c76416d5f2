/*
 * Serializable containers that list each level's id and whether it is unlocked.
 */
using UnityEngine;

[System.Serializable]
public class LevelsData
{
	public LevelData[] Levels;
}

[System.Serializable]
public class LevelData
{
	public int levelId;
	public bool isUnlocked;
}
