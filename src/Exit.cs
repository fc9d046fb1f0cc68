/*
 * Handles the player reaching the level exit. It flashes and shakes the screen, shows a sprite for
 * the player's fish type, plays a sound and hides shown pearls. It then hands the camera to the
 * exit, checks level-specific achievements and finally tells GameManager the level is done. It
 * also listens for GameManager's restart event to hide the fish and show every pearl holder again.
 * The listener is added in Start and removed in OnDestroy, so both need GameManager.instance to
 * exist.
 */
using UnityEngine;

public class Exit : MonoBehaviour, IZone
{
    [Header("References")]
    [SerializeField] private SpriteRenderer fishDisplay;
    [SerializeField] private PearlHolder pearlHolder;
    [SerializeField] private ParticleSystem winParticles;
    [SerializeField] private ParticleSystem winPearls;
    [Header("Sound Effects")]
    [SerializeField] private AudioClip sfxLevelComplete;
    [SerializeField] private AudioClip sfxLevelPearl;
    [Header("Fish Sprites")]
    [SerializeField] private Sprite fly;
    [SerializeField] private Sprite puffin;
    [SerializeField] private Sprite ghost;
    [SerializeField] private Sprite willy;
    [SerializeField] private Sprite dr0n;
    [SerializeField] private Sprite scale;
    [SerializeField] private Sprite tenni;
    [SerializeField] private Sprite questi;

    private void Start()
    {
        GameManager.instance.OnLevelRestart.AddListener(OnLevelRestart);
    }

    private void OnDestroy()
    {
        GameManager.instance.OnLevelRestart.RemoveListener(OnLevelRestart);
    }

    public void OnPlayerEnteredZone(Player player)
    {
        // Screen FX
        Flash.instance.FlashScreen();
        CameraController.instance.Screenshake();

        // Display Fish
        Sprite fishSprite = fly;
        // Each listed fish type has its own sprite field; an unlisted type logs an error and shows
        // the fly sprite.
        switch (player.Type)
        {
            case FishType.Fly:
                fishSprite = fly; break;
            case FishType.Puffin:
                fishSprite = puffin; break;
            case FishType.Ghost:
                fishSprite = ghost; break;
            case FishType.Willy:
                fishSprite = willy; break;
            case FishType.Dr0n:
                fishSprite = dr0n; break;
            case FishType.Scale:
                fishSprite = scale; break;
            case FishType.Tenni:
                fishSprite = tenni; break;
            case FishType.Questi:
                fishSprite = questi; break;
            default:
                Debug.LogError($"Assign separate toilet fishSprite for {player.Type}!");
                fishSprite = fly; break;
        }
        fishDisplay.sprite = fishSprite;
        fishDisplay.enabled = true;

        // Sounds
        AudioClip clipToPlay = pearlHolder.Hidden ? sfxLevelComplete : sfxLevelPearl;
        // Uses the completion clip when the linked holder reports Hidden, otherwise the pearl
        // clip.
        SFXPlayer.instance.PlaySFX(true, clipToPlay);

        // Particles
        winParticles.Play();
        // Every holder in the scene is checked, and each one not hidden is hidden quickly. The
        // pearl burst plays only if no holder was already hidden, and with no holders at all the
        // flag stays true and the burst still plays.
        PearlHolder[] holders = FindObjectsOfType<PearlHolder>();
        bool playerGotAllPearls = true; // Assuming that there're always pearls in all levels
        foreach (var holder in holders)
        {
            if (!holder.Hidden)
            {
                holder.HideFast();
            }
            else
            {
                playerGotAllPearls = false;
            }
        }
        if (playerGotAllPearls)
        {
            winPearls.Play();
        }

        // Camera
        FindObjectOfType<PlayerSpawner>().OnLevelFinished();
        // The camera's follow target moves from the player to this exit.
        FindObjectOfType<CameraController>().OnLevelFinished(transform);

        // Unlock achievements
        UnlockAchievements();

        // GM
        GameManager.instance.OnLevelFinished();
    }

    public void OnPlayerLeftZone(Player player)
    {
    }

    /// <summary>
    /// Restart handler: hides the fish and calls Show on every pearl holder in the scene.
    /// </summary>
    private void OnLevelRestart()
    {
        fishDisplay.enabled = false;
        PearlHolder[] holders = FindObjectsOfType<PearlHolder>();
        foreach (var holder in holders)
        {
            holder.Show();
        }
    }

    /// <summary>
    /// Records a flush on every finish, then grants at most one achievement based on the level ID.
    /// LavaKing needs FloorIsLava with the jump requirement met, Hacker needs LaserAlarm with the
    /// found lock open, Pathfinder is given for BelieveInYourself, and SlipperyFish needs
    /// TrialOfCunning with the lock still locked.
    /// </summary>
    private void UnlockAchievements()
    {
        var achievements = AchievementManager.instance;
        achievements.OnToiletFlushed();

        var level = FindObjectOfType<Level>();
        var jumpCount = JumpCount.instance;
        // A missing Level or JumpCount stops every ID check, including the ones that don't use the
        // jump count.
        if (level == null)
        {
            Debug.LogError("Can't find any Level components!");
            return;
        }
        if (jumpCount == null)
        {
            Debug.LogError("Can't find any JumpCount components!");
            return;
        }

        string id = level.LevelID;
        if (id == "FloorIsLava")
        {
            if (jumpCount != null && jumpCount.RequirementFulfilled)
            {
                achievements.SetAchievement(AchievementName.LavaKing);
            }
        }
        else if (id == "LaserAlarm")
        {
            var lockedZone = FindObjectOfType<LockedZone>();
            if (lockedZone == null)
            {
                Debug.LogError("No locks found! Can't set the achievement.");
                return;
            }

            if (!lockedZone.IsLocked)
            {
                achievements.SetAchievement(AchievementName.Hacker);
            }
        }
        else if (id == "BelieveInYourself")
        {
            achievements.SetAchievement(AchievementName.Pathfinder);
        }
        else if (id == "TrialOfCunning")
        {
            var lockedZone = FindObjectOfType<LockedZone>();
            if (lockedZone == null)
            {
                Debug.LogError("No locks found! Can't set the achievement.");
                return;
            }

            if (lockedZone.IsLocked)
            {
                achievements.SetAchievement(AchievementName.SlipperyFish);
            }
        }
    }
}
