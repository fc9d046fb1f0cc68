using UnityEngine;

/// <summary>
/// Loads the game data and applies the saved settings to the game.
/// </summary>
public class Settings : MonoBehaviour
{
    public static Settings instance;

    private SettingsData settingsData;

    void Awake()
    {
        if (instance == null)
        {//There's no instance, so this will do
            instance = this;
        }
        else if (instance != this)
        {//Instance exists and it's not this monobehaviour, so it's a repeating one
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // By now the managers that listen for the loaded data are awake.
        DataManager.LoadData();
    }

    /// <summary>
    /// Called when the game data is loaded.
    /// </summary>
    public void OnGameDataLoaded(GameData gameData)
    {
        settingsData = gameData.settings;

        ApplyAudioSettings();
        ApplyVideoSettings();
    }

    public void ApplyAudioSettings()
    {
        MusicPlayer.instance.Volume = settingsData.musicVolume;
        SFXPlayer.instance.Volume = settingsData.sfxVolume;

        DataManager.SaveData();
    }

    /// <summary>
    /// A width or height of -1 uses the largest resolution the screen offers.
    /// </summary>
    public void ApplyVideoSettings()
    {
        Resolution[] resolutions = Screen.resolutions;
        Resolution largest = resolutions[0];

        foreach (Resolution resolution in resolutions)
        {
            if (resolution.width * resolution.height > largest.width * largest.height)
            {
                largest = resolution;
            }
        }

        int width = settingsData.screenWidth == -1 ? largest.width : settingsData.screenWidth;
        int height = settingsData.screenHeight == -1 ? largest.height : settingsData.screenHeight;

        Screen.SetResolution(width, height, settingsData.fullscreen);

        DataManager.SaveData();
    }

    /// <summary>
    /// Immortality, screenshake and flashes are read where they act, so they only need saving.
    /// </summary>
    public void ApplySpecialSettings()
    {
        DataManager.SaveData();
    }

    /// <summary>
    /// Unlocking all levels is read where it acts, so it only needs saving.
    /// </summary>
    public void ApplyProgressSettings()
    {
        DataManager.SaveData();
    }
}
