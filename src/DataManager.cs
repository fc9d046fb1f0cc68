using System.IO;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// A class meant to manage all reading & writing operations within the game as far as level progress is concerned.
/// </summary>
public static class DataManager
{
    //Reading & Writing
    // Fields
    public static string dataPath = Application.persistentDataPath + "/Data.json";
    /// <summary>
    /// Only the bare file name. dataPath above is built separately, so changing this value does not
    /// move the save file.
    /// </summary>
    public static string fileName = "Data.json";
    static GameData gameData = null;
    static bool dataLoaded = false;

    // Methods
    /// <summary>
    /// Loads data from the saved data file. Loads a default dataset if the data file doesn't exist.
    /// </summary>
    public static void LoadData()
    {
        // User is trying to load data twice!
        if (dataLoaded)
        {
            // Loading twice would replace the shared GameData and notify the listeners again, so a
            // second call is refused.
            Debug.LogError("You're trying to load the data after it has already been loaded! Loading process aborted.");
            return;
        }

        //The data has never been saved before
        if (!File.Exists(dataPath))
        {
            Debug.LogWarning("GameData file doesn't exist, using a default GameData!");
            // A missing file is not an error. Progress starts from defaults and the file is
            // created on the first successful save.
            gameData = new GameData();
        }
        else
        {//Load the stored data
            // A read or parse failure is logged and not rethrown, so a damaged file never stops
            // startup.
            try
            {
                string jsonString = File.ReadAllText(dataPath);

                if (string.IsNullOrEmpty(jsonString))
                {
                    Debug.LogWarning("GameData file is empty, creating a default file!");
                    gameData = new GameData();
                }
                else
                {
                    // JsonUtility only fills fields that appear in the JSON. Fields added later
                    // keep the defaults from their initialisers.
                    gameData = JsonUtility.FromJson<GameData>(jsonString);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError($"Unable to load the GameData because of this exception: {ex.Message}.");
            }

            // This covers the exception path and a parse that yields null, so gameData is never
            // null after loading.
            if (gameData == null)
                gameData = new GameData();
        }

        Debug.Log("Data is ready to be used.");
        // This is set before the listeners run, so their calls to GetData inside OnGameDataLoaded
        // return this instance and not a throwaway default.
        dataLoaded = true;

        // Settings and achievements are notified before skins. AchievementManager.OnGameDataLoaded
        // computes skin unlocks, and FishSkins only receives its settings after that.
        Settings.instance.OnGameDataLoaded(gameData);
        AchievementManager.instance.OnGameDataLoaded(gameData);
        FishSkins.instance.OnGameDataLoaded(gameData);
    }

    /// <summary>
    /// Saves data by writing it into the data file. Interrupts the process if data was not loaded or is empty.
    /// </summary>
    public static void SaveData()
    {
        // Nothing is written while no level has a record. Settings or stat changes made before any
        // level entry exists are not persisted by this call.
        if (gameData == null || gameData.levelDatas.Count == 0)
        {
            Debug.LogWarning("GameData doesn't exist or it's empty! Interrupting the saving progress.");
            return;
        }
        
        string jsonString = JsonUtility.ToJson(gameData);

        // Write it into the file
        File.WriteAllText(dataPath, jsonString);
        Debug.Log("Data was successfully saved.");
    }

    /// <summary>
    /// Gets the GameData for outside scripts that need to access it. If data wasn't loaded yet, it returns a default GameData.
    /// </summary>
    public static GameData GetData()
    {
        if (!dataLoaded)
        {
            Debug.LogError("You're trying to GetData before it was loaded! Returning default data instead!");
            // The default returned here is not stored. Changes made to it are lost and never
            // saved.
            return new GameData();
        }

        return gameData;
    }

    /// <summary>
    /// Method to erase level data from the data file.
    /// </summary>
    public static void EraseData(bool areYouSure, bool deleteEverything = false)//areYouSure is just a confirmation window, as it would be dumb to just delete everything without one
    {
        // A false confirmation makes this a no-op, so UI code can pass the dialog result straight
        // through.
        if (!areYouSure)
            return;

        //Delete the whole file
        if (deleteEverything)
        {
            if (File.Exists(dataPath))
            {
                File.Delete(dataPath);
            }

            // The in-memory data is reset as well, so a later SaveData cannot write the old
            // progress back.
            gameData = new GameData();
        }
        else
        {//Only erase level datas
            // Settings and achievement stats are kept; only the per-level records are dropped.
            GetData().EraseLevelData();
            File.WriteAllText(dataPath, JsonUtility.ToJson(gameData));
        }
    }
}
