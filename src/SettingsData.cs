/// <summary>
/// Class containing all the settings data you need to save to a file.
/// </summary>
[System.Serializable]
public class SettingsData
{
    public float musicVolume = 0.2f;
    public float sfxVolume = 0.5f;

    //Choose between fullscreen and windowed
    public bool fullscreen = true;
    /// <summary>
    /// -1 in either dimension is a sentinel, not a real size.
    /// </summary>
    public int screenWidth = -1;//If -1, it will always use maximum available width for the monitor
    public int screenHeight = -1;//If -1, it will always use maximum available height for the monitor

    public bool screenshakeEnabled = true;
    public bool flashesEnabled = true;

    //True by default until the first game data file is saved
    public bool firstLaunch = true;
    /// <summary>
    /// These default to false and 0, which is skin index 0, the skin that is always unlocked.
    /// </summary>
    public bool allLevelsUnlocked;
    public bool immortality;
    public int fishSkinChosen;
}
