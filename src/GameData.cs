using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A class where all the data about the level progress is stored.
/// </summary>
[System.Serializable]
public class GameData
{
    //Properties
    // It is advised to always access LevelData via a method
    public List<LevelData> levelDatas = new List<LevelData>();

    //Methods
    /// <summary>
    /// Gets an existing LevelData object by the levelID & returns it back. Creates a new one if it doesn't exist.
    /// </summary>
    public LevelData GetLevelData(string levelID)
    {
        // levelID is the only key. An unknown ID creates a record instead of returning null, so
        // callers never need a null check.
        LevelData levelData = levelDatas.FirstOrDefault(x => x.levelID == levelID);

        //Level doesn't exist in the game data
        if (levelData == null)
        {
            Debug.LogWarning($"Found no levelData for {levelID}, creating a new one!");

            //Create a new data set for a level & add it onto the list
            levelData = new LevelData();
            levelData.levelID = levelID;
            // The new record is added to the list at once, so even a read-only lookup makes
            // SaveData write this level from then on.
            levelDatas.Add(levelData);
        }

        return levelData;
    }

    /// <summary>
    /// Erases level data, resetting all records in the game.
    /// </summary>
    public void EraseLevelData()
    {
        Debug.Log("The player has erased all level data.");
        // A new list is assigned rather than cleared, so references held to the old list no longer
        // see changes.
        levelDatas = new List<LevelData>();
    }

    //Properties (Continuation)
    public SettingsData settings = new SettingsData();
    /// <summary>
    /// These sub-objects are created in initialisers, so data loaded from JSON without these
    /// sections still has non-null defaults.
    /// </summary>
    public AchievementData achievementData = new AchievementData(); 
}
