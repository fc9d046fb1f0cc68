/// <summary>
/// Achievement stats that are saved with the game data.
/// </summary>
[System.Serializable]
public class AchievementData
{
    public int jumpsMade;
    public int toiletFlushes;
}
