/*
 * Backs the settings menu, where each button call changes a local copy of one setting and redraws
 * its display. Language changes go straight to the localization manager. Special and progress
 * toggles are written to the saved SettingsData and applied through Settings.instance on every
 * redraw. Audio volumes, the chosen resolution and the screen mode only reach the data when
 * ApplyAudioSettings or ApplyVideoSettings is called. Start seeds every local copy from the live
 * players, the screen and the saved data before the first full redraw.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class SettingsSelection : MonoBehaviour
{
    private SettingsData settingsData;

    #region Mutual Variables

    [Header("Mutual")]
    [SerializeField] private Sprite spriteFalse;
    [SerializeField] private Sprite spriteTrue;

    #endregion Mutual Variables

    #region Language Variables

    [Header("Languages")]
    [SerializeField] private TextMeshPro languageNativeName;
    [SerializeField] private TextMeshPro languageEnglishName;
    private List<string> languages;
    private const string TERM_LANGUAGE_NAME = "LanguageName";

    #endregion Language Variables

    #region Audio Variables

    [Header("Audio Settings")]
    [SerializeField] private TextMeshPro musicDisplay;
    [SerializeField] private TextMeshPro sfxDisplay;
    private float musicVolume = 0.2f;
    private float sfxVolume = 0.5f;
    private const float VOLUME_CHANGE = 0.05f;

    #endregion Audio Variables

    #region Video Variables

    [Header("Video Settings")]
    [SerializeField] private TextMeshPro resolutionDisplay;
    [SerializeField] private TextMeshPro screenModeDisplay;
    private List<Resolution> resolutions;
    private Resolution currentResolution;
    private Resolution chosenResolution;
    private int resolutionIndex;
    private bool fullscreen = true;
    private const string TERM_FULLSCREEN = "SettingsFullscreen";
    private const string TERM_WINDOWED = "SettingsWindowed";

    #endregion Video Variables

    #region Special Variables

    [Header("Special Settings")]
    [SerializeField] private SpriteRenderer immortalityDisplay;
    [SerializeField] private SpriteRenderer screenshakeDisplay;
    [SerializeField] private SpriteRenderer flashesDisplay;
    private bool immortality;
    private bool screenshakeEnabled = true;
    private bool flashesEnabled = true;

    #endregion Special Variables

    #region Progress Variables

    [Header("Progress Settings")]
    [SerializeField] private SpriteRenderer allLevelsUnlockedDisplay;
    /// <summary>
    /// One display per confirmation step; the array length sets how many ConfirmDeletion presses
    /// come before erasing.
    /// </summary>
    [SerializeField] private SpriteRenderer[] deleteConfirmationDisplays;
    private bool allLevelsUnlocked;
    private int deleteConfirmationMax;
    /// <summary>
    /// Number of lit confirmation displays, starting at 0; ConfirmDeletion erases once it passes
    /// deleteConfirmationMax.
    /// </summary>
    private int deleteConfirmation;

    #endregion Progress Variables

    public SettingsData Data
    {
        get
        {
            // Loaded lazily on first use, so any method reading Data works even before Start.
            if (settingsData == null)
            {
                settingsData = DataManager.GetData().settings;
            }

            return settingsData;
        }
    }

    private void Start()
    {
        languages = I2.Loc.LocalizationManager.GetAllLanguages(true);
        musicVolume = MusicPlayer.instance.Volume;
        sfxVolume = SFXPlayer.instance.Volume;
        // Rebuilding each entry with only width and height drops the refresh rate, so Distinct
        // merges modes that differ only in it; 1920x1080 at 60 Hz and at 144 Hz become one entry.
        resolutions = Screen.resolutions.Select(resolution => new Resolution
        {
            width = resolution.width,
            height = resolution.height
        }).Distinct().ToList();
        currentResolution = Screen.currentResolution;
        chosenResolution = currentResolution;
        // The first Next/Previous press moves next to the current resolution.
        resolutionIndex = resolutions.FindIndex(resolution => resolution.width == currentResolution.width && resolution.height == currentResolution.height);
        fullscreen = Screen.fullScreen;
        immortality = Data.immortality;
        screenshakeEnabled = Data.screenshakeEnabled;
        flashesEnabled = Data.flashesEnabled;
        allLevelsUnlocked = Data.allLevelsUnlocked;
        // Captured once, so the confirmation count is compared against the number of displays
        // assigned in the scene.
        deleteConfirmationMax = deleteConfirmationDisplays.Length;

        // This first redraw also writes the special and progress values back into Data and applies
        // them.
        UpdateAllDisplays();
    }

    public void UpdateAllDisplays()
    {
        UpdateLanguageDisplay();
        UpdateAudioDisplay();
        UpdateVideoDisplay();
        UpdateSpecialDisplay();
        UpdateProgressDisplay();
    }

    public void NextLanguage()
    {
        int index = GetLanguageIndex();
        index++;

        // Wraps past the last language to the first.
        if (index >= languages.Count)
        {
            index = 0;
        }

        I2.Loc.LocalizationManager.CurrentLanguage = languages[index];
        UpdateLanguageDisplay();
    }

    public void PreviousLanguage()
    {
        int index = GetLanguageIndex();
        index--;

        if (index < 0)
        {
            index = languages.Count - 1;
        }

        I2.Loc.LocalizationManager.CurrentLanguage = languages[index];
        UpdateLanguageDisplay();
    }

    private int GetLanguageIndex()
    {
        string currentLanguage = I2.Loc.LocalizationManager.CurrentLanguage;
        int index = 0;

        // A language missing from the list counts as index 0, so Next then selects the second
        // language and Previous the last.
        if (languages.Contains(currentLanguage))
        {
            index = languages.IndexOf(currentLanguage);
        }
        else
        {
            Debug.LogError("Language list doesn't contain " + currentLanguage + "! Returning the first language instead.");
        }

        return index;
    }

    private void UpdateLanguageDisplay()
    {
        // The native name comes from translating the LanguageName term in the new current
        // language; the English name is the language name itself, in parentheses.
        languageNativeName.text = I2.Loc.LocalizationManager.GetTranslation(TERM_LANGUAGE_NAME);
        languageEnglishName.text = "(" + I2.Loc.LocalizationManager.CurrentLanguage + ")";
    }

    public void RaiseMusicVolume()
    {
        // Volumes move in steps of 0.05 and are clamped to 0..1; nothing reaches the data until
        // ApplyAudioSettings.
        musicVolume += VOLUME_CHANGE;

        if (musicVolume > 1.0f)
        {
            musicVolume = 1.0f;
        }

        UpdateAudioDisplay();
    }

    public void LowerMusicVolume()
    {
        musicVolume -= VOLUME_CHANGE;

        if (musicVolume < 0.0f)
        {
            musicVolume = 0.0f;
        }

        UpdateAudioDisplay();
    }

    public void RaiseSFXVolume()
    {
        sfxVolume += VOLUME_CHANGE;

        if (sfxVolume > 1.0f)
        {
            sfxVolume = 1.0f;
        }

        UpdateAudioDisplay();
    }

    public void LowerSFXVolume()
    {
        sfxVolume -= VOLUME_CHANGE;

        if (sfxVolume < 0.0f)
        {
            sfxVolume = 0.0f;
        }

        UpdateAudioDisplay();
    }

    public void ApplyAudioSettings()
    {
        Data.musicVolume = musicVolume;
        Data.sfxVolume = sfxVolume;
        Settings.instance.ApplyAudioSettings();
    }

    private void UpdateAudioDisplay()
    {
        // Two decimals, so the default 0.2 shows as 0.20.
        musicDisplay.text = string.Format("{0:0.00}", musicVolume);
        sfxDisplay.text = string.Format("{0:0.00}", sfxVolume);
    }

    public void NextResolution()
    {
        resolutionIndex++;

        if (resolutionIndex >= resolutions.Count)
        {
            resolutionIndex = 0;
        }

        // Only the staged choice changes here; ApplyVideoSettings writes it to Data.
        chosenResolution = resolutions[resolutionIndex];

        UpdateVideoDisplay();
    }

    public void PreviousResolution()
    {
        resolutionIndex--;

        if (resolutionIndex < 0)
        {
            // Wraps to the last entry; from an index of -1 the decrement gives -2 and also lands
            // here.
            resolutionIndex = resolutions.Count - 1;
        }

        chosenResolution = resolutions[resolutionIndex];

        UpdateVideoDisplay();
    }

    public void ToggleFullscreen()
    {
        fullscreen = !fullscreen;
        UpdateVideoDisplay();
    }

    public void ApplyVideoSettings()
    {
        Data.screenWidth = chosenResolution.width;
        Data.screenHeight = chosenResolution.height;
        Data.fullscreen = fullscreen;
        Settings.instance.ApplyVideoSettings();
    }

    private void UpdateVideoDisplay()
    {
        // Shown as width/height, for example 1920/1080.
        resolutionDisplay.text = string.Format("{0}/{1}", chosenResolution.width, chosenResolution.height);

        string term = fullscreen ? TERM_FULLSCREEN : TERM_WINDOWED;
        screenModeDisplay.text = I2.Loc.LocalizationManager.GetTermTranslation(term);
    }

    public void TriggerImmortality()
    {
        immortality = !immortality;
        UpdateSpecialDisplay();
    }

    public void TriggerScreenshake()
    {
        screenshakeEnabled = !screenshakeEnabled;
        UpdateSpecialDisplay();
    }

    public void TriggerFlashes()
    {
        flashesEnabled = !flashesEnabled;
        UpdateSpecialDisplay();
    }

    private void UpdateSpecialDisplay()
    {
        // Every toggle writes all three special values and applies them at once, so they take
        // effect without a separate apply call.
        Data.immortality = immortality;
        Data.screenshakeEnabled = screenshakeEnabled;
        Data.flashesEnabled = flashesEnabled;
        Settings.instance.ApplySpecialSettings();

        immortalityDisplay.sprite = immortality ? spriteTrue : spriteFalse;
        screenshakeDisplay.sprite = screenshakeEnabled ? spriteTrue : spriteFalse;
        flashesDisplay.sprite = flashesEnabled ? spriteTrue : spriteFalse;
    }

    public void TriggerUnlockAllLevels()
    {
        allLevelsUnlocked = !allLevelsUnlocked;
        // Written here and again in UpdateProgressDisplay; either way the change is applied
        // immediately.
        Data.allLevelsUnlocked = allLevelsUnlocked;
        UpdateProgressDisplay();
    }

    public void ConfirmDeletion()
    {
        deleteConfirmation++;

        // With three displays, presses one to three light them in turn. The fourth press erases
        // the save data and clears the count, which the redraw below shows as all dark.
        if (deleteConfirmation > deleteConfirmationMax)
        {
            deleteConfirmation = 0;
            Flash.instance.FlashScreen();
            DataManager.EraseData(true);
        }

        UpdateProgressDisplay();
    }

    public void RevokeDeletion()
    {
        deleteConfirmation--;

        // The count never goes below zero, so extra revokes do nothing.
        if (deleteConfirmation < 0)
        {
            deleteConfirmation = 0;
        }

        UpdateProgressDisplay();
    }

    private void UpdateProgressDisplay()
    {
        Data.allLevelsUnlocked = allLevelsUnlocked;
        Settings.instance.ApplyProgressSettings();

        allLevelsUnlockedDisplay.sprite = allLevelsUnlocked ? spriteTrue : spriteFalse;

        for (int i = 0; i < deleteConfirmationMax; i++)
        {
            // Display i is lit once the count exceeds i: with a count of 2, displays 0 and 1 are
            // lit.
            deleteConfirmationDisplays[i].sprite = deleteConfirmation > i ? spriteTrue : spriteFalse;
        }
    }
}
