using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// Holds the skin list and works out which skins are unlocked from AchievementManager stats.
/// </summary>
public class FishSkins : MonoBehaviour
{
    public static FishSkins instance;

    public int SkinCount
    {
        get { return fishSkins.Count; }
    }

    public FishSkinData CurrentSkin
    {
        get 
        {
            // Both settings and unlock states are required. Before that, index 0 is returned, so
            // the list must never be empty.
            if (!settingsLoaded || !skinStatesCalculated)
            {
                Debug.LogError("Can't get current skin because settings aren't loaded yet! Returning default skin instead.");
                return fishSkins[0];
            }

            // A saved choice that is out of range or not unlocked falls back to skin 0 and leaves
            // the saved value unchanged.
            if (!FishIsUnlocked(settingsData.fishSkinChosen))
            {
                Debug.LogError("Current skin index is invalid! Returning default skin instead.");
                return fishSkins[0];
            }

            return fishSkins[settingsData.fishSkinChosen];
        }
    }

    [Header("Settings")]
    [SerializeField]
    List<FishSkinData> fishSkins = new List<FishSkinData>();


    private SettingsData settingsData;
    private bool settingsLoaded;
    /// <summary>
    /// The localization term for the unlock banner's heading.
    /// </summary>
    const string fishUnlockedTerm = "FishUnlocked";

    private bool[] skinIsUnlocked;
    private bool skinStatesCalculated;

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

        // The size comes from the serialized list at Awake. Skins added to the list at runtime are
        // not tracked.
        skinIsUnlocked = new bool[SkinCount];
    }

    public void OnGameDataLoaded(GameData gameData)
    {
        // Only stores settings. Unlock states are computed when AchievementManager calls
        // CalculateUnlockedSkins.
        settingsLoaded = true;
        settingsData = gameData.settings;
    }

    /// <summary>
    /// Reads GameData and checks which fish have already been unlocked & if there's any new fish to be unlocked.
    /// </summary>
    public void CalculateUnlockedSkins(AchievementManager achievementManager, bool checkForUnlocks, bool transitionToSecret = false)
    {
        // This is set before the loop, so skin queries are allowed from the first calculation on.
        skinStatesCalculated = true;
        int unlockedCount = 0;

        // The array index selects the rule below, so reordering fishSkins changes which skin needs
        // what.
        for (int i = 0; i < skinIsUnlocked.Length; i++)
        {
            //Variables
            bool unlocked = false;
            // alreadyUnlocked is the result of the previous calculation, used to detect a newly
            // crossed threshold.
            bool alreadyUnlocked = skinIsUnlocked[i];
        
            //What skins need unlocking by now?
            switch (i)
            {
                case 0://Default skin, always unlocked

                    unlocked = true;
                    break;

                case 1://We need 8 pearls!

                    unlocked = achievementManager.PearlsEarned >= 8;
                    break;

                case 2://We need 3 secret levels found!

                    unlocked = achievementManager.SecretsFound >= 3;
                    break;

                case 3://We need 32 Pearls!

                    unlocked = achievementManager.PearlsEarned >= 32;
                    break;

                case 4://We need 9 secret levels found!

                    unlocked = achievementManager.SecretsFound >= 9;
                    break;

                case 5://We need 64 Pearls!

                    unlocked = achievementManager.PearlsEarned >= 64;
                    break;

                case 6://We need 18 secret levels found!

                    unlocked = achievementManager.SecretsFound >= 18;
                    break;

                // Skins beyond index 6 have no rule and stay locked.
                default:
                    Debug.LogWarning($"No unlock requirement stated for fish skin #{i}!");
                    break;
            }
        
            //Check whether the calculation for unlocked fish skins should result in unlocking them
            if (checkForUnlocks && unlocked && !alreadyUnlocked)
            {
                string unlockCanvasMessage = LocalizationManager.GetTermTranslation(fishUnlockedTerm);
                string skinName = LocalizationManager.GetTermTranslation(GetSkinData(i).nameStringID);
                UnlockCanvas.instance.ShowMessage(unlockCanvasMessage, skinName, transitionToSecret);
            }

            //Save all the results for unlocked skin data
            skinIsUnlocked[i] = unlocked;
            if (unlocked)
                unlockedCount++;
        }

        //Total skins unlocked, AquariumOwner achievement
        if (unlockedCount >= 4)
        {
            AchievementManager.instance.SetAchievement(AchievementName.AquariumOwner);
        }
    }

    /// <summary>
    /// Returns True or False depending on whether some fish skin has been already unlocked or not.
    /// </summary>
    public bool FishIsUnlocked(int skinIndex)
    {
        if (!settingsLoaded || !skinStatesCalculated)
        {
            Debug.LogError("Can't get fish unlocked state because settings aren't loaded yet!");
            return false;
        }

        // This also rejects indices when the list is empty.
        if (skinIndex < 0 || skinIndex >= SkinCount)
        {
            Debug.LogError("Trying to access Fish Skin Data with invalid index! It will be shown as not unlocked yet.");
            return false;
        }

        return skinIsUnlocked[skinIndex];
    }

    /// <summary>
    /// Returns fish skin data by the requested index.
    /// </summary>
    public FishSkinData GetSkinData(int skinIndex)
    {
        if (skinIndex < 0 || skinIndex >= SkinCount)
        {
            Debug.LogError("Trying to access Fish Skin Data with invalid index! Returning the first skin data instead.");
            return fishSkins[0];
        }

        return fishSkins[skinIndex];
    }

    public GameObject GetFishPrefab(int skinIndex)
    {
        if (!FishIsUnlocked(skinIndex))
        {
            // A locked or invalid index falls back to the default skin's prefab instead of
            // failing.
            return fishSkins[0].fishPrefab;
        }

        return fishSkins[skinIndex].fishPrefab;
    }
}
