/*
 * Starts a level from a button in one collection. The clicked button's position in the list
 * becomes the level index, which is stored with the collection in Persistent before the Game scene
 * loads. Start only logs when the level and button counts differ.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelCollectionMenu : MonoBehaviour
{
    [SerializeField] private LevelCollection levelCollection;
    [SerializeField] private List<LevelButton> levelButtons;

    [SerializeField] private AudioClip sfxButtonClicked;

    private void Start()
    {
        if (levelCollection.LevelCount != levelButtons.Count)
        {
            Debug.LogError("Level Collection and Level Buttons level counts don't match!");
        }
    }

    public void OnLevelButtonClicked(LevelButton levelButton)
    {
        if (!levelButtons.Contains(levelButton))
        {
            Debug.LogError("LevelCollectioNMenu is trying to load a level that doesn't exist!");
            return;
        }

        SFXPlayer.instance.PlaySFX(false, sfxButtonClicked);

        Persistent.CollectionToLoad = levelCollection;
        Persistent.LevelToLoad = levelButtons.IndexOf(levelButton);

        SceneManager.LoadScene("Game");
    }
}
