/// <summary>
/// Class containing everything there is to know about a single level.
/// </summary>
[System.Serializable]
public class LevelData
{
    /// <summary>
    /// 0 is unfinished, above 0 finished, above 1 perfect, as counted by AchievementManager.
    /// </summary>
    public int levelState;
    /// <summary>
    /// 0 is not found, above 0 found, above 1 finished.
    /// </summary>
    public int secretState;
    
    public string levelID = "LevelID";
}
