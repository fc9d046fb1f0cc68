/*
 * Spawns level prefabs into the scene and records progress when a level is finished. Start keeps a
 * level already placed in the scene; otherwise it loads the level LevelSequence has selected, or
 * else returns to the menu. LoadNextLevel and LoadPreviousLevel step LevelSequence and spawn its
 * current level, but from a secret level they respawn the current level without stepping.
 * OnLevelFinished raises saved states from 0 to 1 or 2, fires achievements only on a rise, then
 * saves. Secret results are stored on the normal level that holds the portal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelNavigation : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private AudioClip sfxSecretComplete;

    private GameData gameData;
    private LevelSequence levelSequence;
    private AchievementManager achievementManager;
    private Level spawnedLevel;
    /// <summary>
    /// The most recent non-secret level spawned, used to find which level a secret belongs to.
    /// </summary>
    private Level lastNormalLevel;

    /// <summary>Secret level to load when the player finds a secret.</summary>
    public GameObject SecretLevel { get; set; }

    private void Start()
    {
        gameData = DataManager.GetData();
        levelSequence = LevelSequence.instance;
        achievementManager = AchievementManager.instance;
        spawnedLevel = FindObjectOfType<Level>();

        if (spawnedLevel == null)
        {
            // Cleared so the selection flag is used for this one load only.
            if (levelSequence.LevelSelected)
            {
                levelSequence.LevelSelected = false;
                LoadCurrentLevel();
            }
            else
            {
                Debug.LogWarning("Neither designer nor player specified which level to load! Returning to Menu.");
                SceneManager.LoadScene("Menu");
            }
        }
    }

    public void OnLevelFinished()
    {
        if (spawnedLevel == null)
        {
            Debug.LogError("Player finished a level that isn't registered as spawned! No data will be saved.");

            return;
        }

        // When a secret level has no Exit in the scene, this path plays the completion sound and
        // screen flash itself.
        bool secretNotFinished = spawnedLevel.Type == LevelType.Secret
            && FindObjectOfType<Exit>() == null;

        if (secretNotFinished)
        {
            SFXPlayer.instance.PlaySFX(true, sfxSecretComplete);
            Flash.instance.FlashScreen();
        }

        LevelData levelData = null;

        if (spawnedLevel.Type == LevelType.Secret)
        {
            // The owning normal level is the last one spawned; the secret's PortalHolder is used
            // when none has been spawned.
            Level normalLevel = lastNormalLevel;
            if (normalLevel == null)
            {
                normalLevel = spawnedLevel.PortalHolder;
            }

            if (normalLevel == null)
            {
                Debug.LogError("Can't figure out where the portal to the current secret is located! No data about it will be saved.");

                return;
            }

            levelData = gameData.GetLevelData(normalLevel.LevelID);
            // secretState only rises: LoadSecretLevel sets 1 on discovery and this sets 2 on
            // completion, so OnSecretFinished fires once per level.
            if (levelData.secretState < 2)
            {
                achievementManager.OnSecretFinished();
                levelData.secretState = 2;
            }
        }
        else
        {
            levelData = gameData.GetLevelData(spawnedLevel.LevelID);
            bool perfectSetByJumpCount = JumpCount.instance.RequirementFulfilled;

            // levelState 1 means finished and 2 perfect. A perfect first clear from state 0 fires
            // both OnNewLevelFinished and OnNewPerfectLevel and goes straight to 2, while a plain
            // clear at state 1 changes nothing.
            if (perfectSetByJumpCount && levelData.levelState < 2)
            {
                if (levelData.levelState < 1)
                {
                    achievementManager.OnNewLevelFinished();
                }
                achievementManager.OnNewPerfectLevel();

                levelData.levelState = 2;
            }
            else if (levelData.levelState < 1)
            {
                achievementManager.OnNewLevelFinished();
                levelData.levelState = 1;
            }
        }

        // Saves on every finish, even when no state changed.
        DataManager.SaveData();
    }

    private void LoadCurrentLevel()
    {
        if (spawnedLevel != null)
        {
            // The previous level object is destroyed before the next one is spawned, so old levels
            // do not pile up.
            Destroy(spawnedLevel.gameObject);
        }
        GameObject currentLevelPrefab = levelSequence.CurrentLevel;
        spawnedLevel = Instantiate(currentLevelPrefab, Vector2.zero, currentLevelPrefab.transform.rotation).GetComponent<Level>();

        if (spawnedLevel.Type != LevelType.Secret)
        {
            // Secret levels never overwrite this, keeping the link to the level they were entered
            // from.
            lastNormalLevel = spawnedLevel;
        }
    }

    public void LoadNextLevel()
    {
        // LoadSecretLevel does not step the sequence, so from a secret this reloads the sequence's
        // current level.
        if (spawnedLevel != null && spawnedLevel.Type == LevelType.Secret)
        {
            LoadCurrentLevel();
        }
        else if (levelSequence.NextLevel())
        {
            // If NextLevel returns false, nothing new is spawned and the current level stays.
            LoadCurrentLevel();
        }
    }

    public void LoadPreviousLevel()
    {
        if (spawnedLevel != null && spawnedLevel.Type == LevelType.Secret)
        {
            LoadCurrentLevel();
        }
        else if (levelSequence.PreviousLevel())
        {
            LoadCurrentLevel();
        }
    }

    public void LoadSecretLevel()
    {
        if (spawnedLevel != null)
        {
            LevelData levelData = gameData.GetLevelData(spawnedLevel.LevelID);
            // secretState 0 means not yet found; the first discovery fires the achievement and
            // sets it to 1.
            bool newSecretFound = levelData.secretState < 1;

            if (newSecretFound)
            {
                achievementManager.OnNewSecretFound();
                levelData.secretState = 1;
            }

            Destroy(spawnedLevel.gameObject);
        }

        // SecretLevel must already be set; GameManager.OnSecretFound sets it before scheduling
        // this call.
        spawnedLevel = Instantiate(SecretLevel, Vector2.zero, Quaternion.identity).GetComponent<Level>();
    }
}
