using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level collections in play order, and which level of them is current.
/// </summary>
public class LevelSequence : MonoBehaviour
{
    public static LevelSequence instance;

    [Header("Levels")]
    [SerializeField] private List<LevelCollection> collections;

    private bool levelSelected;

    public int CollectionCount => collections.Count;

    public int CollectionIndex { get; set; }
    public int LevelIndex { get; set; }

    /// <summary>
    /// How many levels all collections hold.
    /// </summary>
    public int TotalLevels
    {
        get
        {
            int total = 0;
            foreach (LevelCollection collection in collections)
            {
                total += collection.LevelCount;
            }

            return total;
        }
    }

    /// <summary>
    /// How many levels have a secret portal.
    /// </summary>
    public int TotalSecrets
    {
        get
        {
            int total = 0;
            foreach (LevelCollection collection in collections)
            {
                foreach (GameObject level in collection.levels)
                {
                    if (level.GetComponent<Level>().SecretPortal)
                    {
                        total++;
                    }
                }
            }

            return total;
        }
    }

    /// <summary>
    /// Whether a level was chosen to be loaded in the Game scene.
    /// </summary>
    public bool LevelSelected
    {
        get
        {
            // LevelCollectionMenu leaves its choice in Persistent. It is taken here because
            // LevelNavigation reads this in its Start, in the Game scene, after the load.
            if (Persistent.CollectionToLoad != null)
            {
                CollectionIndex = collections.IndexOf(Persistent.CollectionToLoad);
                LevelIndex = Persistent.LevelToLoad;
                levelSelected = true;
                Persistent.CollectionToLoad = null;
            }

            return levelSelected;
        }
        set { levelSelected = value; }
    }

    /// <summary>
    /// The prefab of the current level.
    /// </summary>
    public GameObject CurrentLevel => GetLevel(CollectionIndex, LevelIndex);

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

    public LevelCollection GetCollection(int collectionIndex)
    {
        return collections[collectionIndex];
    }

    /// <summary>
    /// Returns the prefab of a level.
    /// </summary>
    public GameObject GetLevel(int collectionIndex, int levelIndex)
    {
        return collections[collectionIndex].GetLevel(levelIndex);
    }

    /// <summary>
    /// Moves one level on, into the next collection past the end of this one. Returns false,
    /// without moving, after the last level.
    /// </summary>
    public bool NextLevel()
    {
        if (LevelIndex < collections[CollectionIndex].LevelCount - 1)
        {
            LevelIndex++;
            return true;
        }

        if (CollectionIndex < CollectionCount - 1)
        {
            CollectionIndex++;
            LevelIndex = 0;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Moves one level back, into the previous collection past the start of this one. Returns
    /// false, without moving, at the first level.
    /// </summary>
    public bool PreviousLevel()
    {
        if (LevelIndex > 0)
        {
            LevelIndex--;
            return true;
        }

        if (CollectionIndex > 0)
        {
            CollectionIndex--;
            LevelIndex = collections[CollectionIndex].LevelCount - 1;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The boss is the collection's last level. It counts as beaten once finished, or when all
    /// levels are unlocked.
    /// </summary>
    public bool GetBossLevelBeaten(int collectionIndex)
    {
        GameData gameData = DataManager.GetData();

        if (gameData.settings.allLevelsUnlocked)
        {
            return true;
        }

        LevelCollection collection = collections[collectionIndex];
        Level bossLevel = collection.GetLevel(collection.LevelCount - 1).GetComponent<Level>();

        return gameData.GetLevelData(bossLevel.LevelID).levelState > 0;
    }
}
