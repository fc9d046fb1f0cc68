/*
 * A menu page that browses fish skins by index with wraparound, showing each skin's sprite,
 * localized name and unlock requirement. Landing on an unlocked skin also applies it at once: it
 * is saved as the chosen skin and the spawned player's prefab is swapped. A locked skin shows a
 * placeholder sprite and is not saved. previousSkin holds the last applied skin, so returning to
 * it does not save again.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class FishSkinSelection : MenuPage
{
    [Header("Fish Display References")]
    [SerializeField] private TextMeshPro fishName;
    [SerializeField] private TextMeshPro unlockRequirement;
    [SerializeField] private SpriteRenderer fishRenderer;
    [SerializeField] private PlayerSpawner playerSpawner;

    [Header("Fish Display Specifics")]
    [SerializeField] private Sprite unknownSkin;

    private SettingsData settingsData;
    private AchievementManager achievementManager;

    private FishSkins fishSkins;
    private int skinCount;
    private int skinIndex;

    private int previousSkin;

    private void Start()
    {
        settingsData = DataManager.GetData().settings;
        achievementManager = AchievementManager.instance;

        fishSkins = FishSkins.instance;

        skinCount = fishSkins.SkinCount;
        // Clamping keeps a saved index inside the current skin list; for example, a saved 7 with 5
        // skins opens on skin 4.
        skinIndex = Mathf.Clamp(settingsData.fishSkinChosen, 0, skinCount - 1);
        previousSkin = skinIndex;

        UpdateFishDisplay();
    }

    public override void Open()
    {
        base.Open();

        UpdateFishDisplay();
    }

    public void ShowPreviousSkin()
    {
        skinIndex--;

        if(skinIndex < 0)
        {
            skinIndex = skinCount - 1;
        }

        UpdateFishDisplay();
    }

    public void ShowNextSkin()
    {
        skinIndex++;

        if(skinIndex >= skinCount)
        {
            skinIndex = 0;
        }

        UpdateFishDisplay();
    }

    private void UpdateFishDisplay()
    {
        // If Open runs before Start has cached the skin singleton, it is fetched here so the
        // lookups below have an instance.
        if (!fishSkins)
        {
            fishSkins = FishSkins.instance;
            Debug.Log("FishSkins not found. Ignore this if you've just started the game.");
        }

        FishSkinData skinData = fishSkins.GetSkinData(skinIndex);

        if (fishSkins.FishIsUnlocked(skinIndex))
        {
            fishRenderer.sprite = skinData.normalSprite;

            if(skinIndex != previousSkin)
            {
                previousSkin = skinIndex;
                settingsData.fishSkinChosen = skinIndex;
                DataManager.SaveData();
                playerSpawner.ChangeFishSkin(skinData.fishPrefab);
            }
        }
        else
        {
            fishRenderer.sprite = unknownSkin;
        }

        //Update the name
        string nameTerm = skinData.nameStringID;
        fishName.text = LocalizationManager.GetTranslation(nameTerm);

        //Update the unlock requirement display
        string lockTerm = skinData.unlockStringID;
        string lockText = LocalizationManager.GetTranslation(lockTerm);
        string requirementText = "";

        // Only pearl and secret unlocks get a progress suffix such as (12/20). Any other type
        // leaves requirementText empty, so the label ends with a trailing space.
        switch (skinData.unlockType)
        {
            case FishUnlockType.Pearls:
                requirementText = string.Format("({0}/{1})", achievementManager.PearlsEarned, skinData.unlockRequirement);
                break;

            case FishUnlockType.Secrets:
                requirementText = string.Format("({0}/{1})", achievementManager.SecretsFound, skinData.unlockRequirement);
                break;
        }

        unlockRequirement.text = lockText + " " + requirementText;
    }
}
