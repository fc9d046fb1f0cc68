using UnityEngine;
using Steamworks;

/// <summary>
/// Class which manages Achievements.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    //Properties
    //Instance
    public static AchievementManager instance;

    //Data
    private GameData gameData;
    /// <summary>
    /// Until data is loaded, the JumpsMade and ToiletFlushes setters discard writes, so stats from
    /// before loading are not counted.
    /// </summary>
    private bool dataLoaded;
    private FishSkins fishSkins;
    /// <summary>
    /// Indexed by the int value of AchievementName, so it only tracks this session's unlocks and is
    /// not read from the save.
    /// </summary>
    bool[] achievements;

    //Stats
    private int levelsFinished;
    private int perfectLevels;
    private int secretsFound;
    private int secretsFinished;
    private int jumpsMade;
    private int toiletFlushes;

    /// <summary>
    /// The totals come from LevelSequence when stats are calculated.
    /// </summary>
    private int levelsTotal;
    private int secretsTotal;
    private int pearlsTotal;

    /// <summary>
    /// How many _Levels_ has the player finished.
    /// </summary>
    public int LevelsFinished
    {
        get { return levelsFinished; }
        private set { levelsFinished = value; }
    }

    /// <summary>
    /// How many pearls did the player earn total?
    /// </summary>
    public int PearlsEarned
    {
        // One pearl per perfect level and one per finished secret. For example, 10 perfect levels
        // and 3 finished secrets give 13 pearls.
        get { return PerfectLevels + SecretsFinished; }
    }

    /// <summary>
    /// How many _Levels_ was finished perfectly.
    /// </summary>
    public int PerfectLevels
    {
        get { return perfectLevels; }
        private set { perfectLevels = value; }
    }

    /// <summary>
    /// How many _Secrets_ have been found.
    /// </summary>
    public int SecretsFound
    {
        get { return secretsFound; }
        private set { secretsFound = value; }
    }

    /// <summary>
    /// How many _Secrets_ have been finished.
    /// </summary>
    public int SecretsFinished
    {
        get { return secretsFinished; }
        private set { secretsFinished = value; }
    }

    /// <summary>
    /// How many times has the player jumped overall?
    /// </summary>
    public int JumpsMade
    {
        get { return jumpsMade; }
        private set 
        {
            // Writes go through to the save data, so the value persists on the next SaveData.
            if (dataLoaded)
            {
                jumpsMade = value;
                gameData.achievementData.jumpsMade = jumpsMade;
            }
        }
    }

    /// <summary>
    /// How many times did the player spend fish balls?
    /// </summary>
    public int ToiletFlushes
    {
        get { return toiletFlushes; }
        private set 
        {
            if (dataLoaded)
            {
                toiletFlushes = value;
                gameData.achievementData.toiletFlushes = toiletFlushes;
            }                
        }
    }

    //Functions
    void Awake()
    {
        if (instance == null)
        {//There's no instance, so this will do
            instance = this;
        }
        else if (instance != this)
        {//Instance exists and it's not this monobehaviour, so it's a repeating one
            // A duplicate destroys its GameObject at the end of the frame, but the rest of Awake
            // still runs.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        //Achievements
        int achievementCount = System.Enum.GetNames(typeof(AchievementName)).Length;
        // The array is sized from the enum, so a new enum member gets a slot automatically.
        achievements = new bool[achievementCount];
    }

    /// <summary>
    /// Called when the game data is loaded.
    /// </summary>
    public void OnGameDataLoaded(GameData gameData)
    {
        dataLoaded = true;
        this.gameData = gameData;
        // Stats must be computed before the skin check below, because skin unlocks read
        // PearlsEarned and SecretsFound.
        CalculateAchievementStats();

        //Syncing stats & achievements after everything's loaded
        SyncAchievementsWithSteam();

        fishSkins = FishSkins.instance;
        // The false flag recomputes unlock state silently, so skins unlocked earlier are not
        // announced again on every launch.
        fishSkins.CalculateUnlockedSkins(this, false);
    }

    /// <summary>
    /// Reads data from the file and calculates statistic values of the player.
    /// </summary>
    public void CalculateAchievementStats()
    {
        if (!dataLoaded)
        {
            Debug.LogError("Trying to calculate achievement stats before the data is loaded! Aborting operation.");
            return;
        }

        int levelCount = gameData.levelDatas.Count;
        // The counters below are added to, not reset, so each call adds the saved levels on top of
        // the current totals.
        Debug.Log(levelCount);
        for (int i = 0; i < levelCount; i++)
        {
            LevelData levelData = gameData.levelDatas[i];

            //Finished each level, giving you pearls
            if (levelData.levelState > 0)
                LevelsFinished += 1;

            // A perfect level also counts as finished, because a state above 1 passes both checks.
            if (levelData.levelState > 1)
                PerfectLevels += 1;

            //Active secrets that you visited
            if (levelData.secretState > 0)
                SecretsFound += 1;

            //Finished each secret for pearls
            if (levelData.secretState > 1)
                SecretsFinished += 1;
        }

        AchievementData achievementData = gameData.achievementData;
        // This round-trips through the setters, which also write the value back to the save data.
        JumpsMade = achievementData.jumpsMade;
        ToiletFlushes = achievementData.toiletFlushes;

        // LevelSequence.instance has to exist when data loads.
        LevelSequence levelSequence = LevelSequence.instance;

        levelsTotal = levelSequence.TotalLevels;
        secretsTotal = levelSequence.TotalSecrets;
        pearlsTotal = levelsTotal + secretsTotal;

        // These thresholds match the ones in the incremental handlers below, so achievements are
        // restored from saved progress.
        if (PerfectLevels >= 15)
        {
            SetAchievement(AchievementName.Strategist);
        }

        if (SecretsFinished >= 5)
        {
            SetAchievement(AchievementName.Explorer);
        }

        if (ToiletFlushes >= 35)
        {
            SetAchievement(AchievementName.SewerDweller);
        }

        if (LevelsFinished >= 30)
        {
            SetAchievement(AchievementName.Menace);
        }
    }

    /// <summary>
    /// Called when a new level is finished.
    /// </summary>
    public void OnNewLevelFinished()
    {
        LevelsFinished += 1;
        // LevelsFinished counts from loaded data plus this session's completions.
        if (LevelsFinished >= 30)
        {
            SetAchievement(AchievementName.Menace);
        }

        // Only this handler pushes the whole achievement list to Steam. The others rely on
        // SetAchievement's own push.
        SyncAchievementsWithSteam();
    }

    /// <summary>
    /// Called when the player finished a level with all fish balls.
    /// </summary>
    public void OnNewPerfectLevel()
    {
        PerfectLevels += 1;
        // The true flag announces any skin that becomes unlocked with the new pearl.
        fishSkins.CalculateUnlockedSkins(this, true);
        if (PerfectLevels >= 15)
        {
            SetAchievement(AchievementName.Strategist);
        }
    }

    /// <summary>
    /// Called when the player unlocks a secret stage.
    /// </summary>
    public void OnNewSecretFound()
    {
        SecretsFound += 1;
        // The third flag passes transitionToSecret to the unlock message shown while entering a
        // secret.
        fishSkins.CalculateUnlockedSkins(this, true, true);
    }

    /// <summary>
    /// Called when the player finishes a secret stage.
    /// </summary>
    public void OnSecretFinished()
    {
        SecretsFinished += 1;
        fishSkins.CalculateUnlockedSkins(this, true);
        if (SecretsFinished >= 5)
        {
            SetAchievement(AchievementName.Explorer);
        }
    }

    /// <summary>
    /// Called when the player makes a new jump.
    /// </summary>
    public void OnPlayerJumped()
    {
        JumpsMade += 1;
    }

    /// <summary>
    /// Called when the player spends a fish ball.
    /// </summary>
    public void OnToiletFlushed()
    {
        ToiletFlushes += 1;
        if (ToiletFlushes >= 35)
        {
            SetAchievement(AchievementName.SewerDweller);
        }
    }

    /// <summary>
    /// Sets an achievement as complete / not complete within the game.
    /// </summary>
    public void SetAchievement(AchievementName achievement)
    {
        // Indexing relies on the enum values running 0 to N-1 with no gaps.
        int index = (int)achievement;

        // Only the first unlock in a session reaches Steam from here. Later calls are ignored.
        if (!achievements[index])
        {
            achievements[index] = true;
            Debug.Log($"Player unlocked a new achievement: {achievement}");

            SetSteamAchievement(achievement);
        }
    }

    /// <summary>
    /// Sets an achievement as complete withint the Steam client.
    /// </summary>
    private void SetSteamAchievement(AchievementName achievement)
    {
        // Without Steam the unlock stays local. SyncAchievementsWithSteam pushes it again on the
        // next load or level finish.
        if (!SteamManager.Initialized)
        {
            return;
        }

        //Don't spam Steam services too much by only updating the unlocked achievements, while the rest of them are locked
        bool achievementActivated = false;
        string achievementName = GetSteamAchievementName(achievement);
        // If the query fails, achievementActivated stays false and the set is attempted anyway.
        SteamUserStats.GetAchievement(achievementName, out achievementActivated);
        if (!achievementActivated)
        {
            SteamUserStats.SetAchievement(achievementName);
            // StoreStats runs only when something changed, so already-unlocked achievements cost
            // no store call.
            SteamUserStats.StoreStats();
        }
    }

    /// <summary>
    /// Returns an achievement name that can be used in the Steam Achievement Edit.
    /// </summary>
    public string GetSteamAchievementName(AchievementName name)
    {
        int achievementIndex = (int)name;
        // Steam IDs come from the enum's int value. For example, Demolisher (6) becomes
        // bf_achievement_6, so renumbering the enum changes which Steam achievement unlocks.
        return $"bf_achievement_{achievementIndex}";
    }

    /// <summary>
    /// Unlocks all the unlocked achievements within the game, so the player can receive rewards for old progress.
    /// </summary>
    public void SyncAchievementsWithSteam()
    {
        // Achievements already set in Steam are skipped by the check inside SetSteamAchievement.
        for (int i = 0; i < achievements.Length; i++)
        {
            if (achievements[i] == true)
            {
                SetSteamAchievement((AchievementName)i);
            }
        }
    }
}

/// <summary>
/// All achievements are here sorted in order. DO NOT CHANGE THE ORDER BECAUSE IT WILL MESS EVERYTHING UP! The order is defined by my written achievement list in my personal notes.
/// Achievements with bools: Explorer, AquariumOwner, Strategist, SewerDweller, Sharpshooter, SportsEnthusiast, Demolisher, Menace. These are my custom Boolean achievements that aren't covered by the stats.
/// </summary>
public enum AchievementName
{
    /// <summary>
    /// The values are explicit because they are Steam IDs through GetSteamAchievementName and
    /// indices into the achievements array.
    /// </summary>
    Explorer = 0,
    AquariumOwner = 1,
    Strategist = 2,
    SewerDweller = 3,
    Sharpshooter = 4,
    SportsEnthusiast = 5,
    Demolisher = 6,
    Menace = 7,
    PogoJumper = 8,
    BornToFly = 9,
    LavaKing = 10,
    Hacker = 11,
    Pathfinder = 12,
    SlipperyFish = 13,
    PitLover = 14,
    Lawbreaker = 15,
    SushiRoll = 16,
    Comet = 17
}
