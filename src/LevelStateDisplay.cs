/*
 * Shows a sprite for how far a level has progressed. The sprite comes from an array chosen by
 * level type, indexed by the state number saved in DataManager. Each UpdateDisplay looks for the
 * Level among this object's parents, so the display must sit under a Level; otherwise its renderer
 * is switched off.
 */
using UnityEngine;

public class LevelStateDisplay : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private SpriteRenderer spriteRenderer;
    
    [Header("Settings")]
    [SerializeField] private Sprite[] sprAquarium;
    [SerializeField] private Sprite[] sprSewers;
    [SerializeField] private Sprite[] sprHell;
    [SerializeField] private Sprite[] sprSecret;

    private void Start()
    {
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        Level level = GetComponentInParent<Level>();

        if (level == null)
        {
            Debug.LogError("LevelStateDisplay couldn't find any Level to get data from! Disabling the display instead.");
            spriteRenderer.enabled = false;
            return;
        }

        LevelType levelType = level.Type;
        int levelState;
        Sprite[] spriteArray;
        
        // A secret level's progress is stored as secretState on the level that holds its portal,
        // not under the secret level's own ID.
        if (levelType == LevelType.Secret)
        {
            levelState = DataManager.GetData().GetLevelData(level.PortalHolder.LevelID).secretState;
        }
        else
        {
            levelState = DataManager.GetData().GetLevelData(level.LevelID).levelState;
        }

        switch (levelType)
        {
            case LevelType.Aquarium:
                spriteArray = sprAquarium;
                break;
            case LevelType.Sewers:
                spriteArray = sprSewers;
                break;
            case LevelType.Hell:
                spriteArray = sprHell;
                break;
            case LevelType.Secret:
                spriteArray = sprSecret;
                break;
            default:
                Debug.LogError("There's no sprite array defined for current level type!");
                return;
        }
        
        // The saved state is used as an index, so state 2 needs at least three sprites; an
        // out-of-range state leaves the current sprite unchanged.
        if (levelState < 0 || levelState >= spriteArray.Length)
        {
            Debug.LogError("There's no sprite defined for current level state!");
            return;
        }
        
        spriteRenderer.sprite = spriteArray[levelState];
    }
}
