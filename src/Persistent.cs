/// <summary>
/// Values that cross a scene load.
/// </summary>
public static class Persistent
{
    public static bool OpenLevelSelection;
    /// <summary>
    /// -1 means no collection to show.
    /// </summary>
    public static int CollectionToShow = -1;
    public static LevelCollection CollectionToLoad;
    public static int LevelToLoad;
}
