using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using I2.Loc;
using System.Collections.Generic;

/// <summary>
/// Level-select grid. Button 0 is the page nav button, and buttons 1 to width times height are
/// levels in row order. Left and right on button 0 change the page.
/// </summary>
public class SelectionPage : MenuPage
{
    [Header("Selection Page Specifics")]
    [SerializeField] private int gridWidth = 4;
    [SerializeField] private int gridHeight = 3;
    [SerializeField] private TextMeshPro pageNameDisplay;
    [SerializeField] private string[] pageNameTerms;
    [SerializeField] private TextMeshPro secretDisplay;

    private string secretCountTerm = "SecretCount";

    private Transition transition;
    private LevelSequence levelSequence;

    private int pageCount;
    private int page;

    private bool pageUnlocked = true;

    private int levelsOnPage;

    private void Awake()
    {
        // Every collection must hold exactly this many levels. For example, 4 by 3 gives 12, and a
        // page with any other count is left undrawn.
        levelsOnPage = gridWidth * gridHeight;
    }

    private void Start()
    {
        transition = Transition.instance;
        levelSequence = LevelSequence.instance;

        pageCount = levelSequence.CollectionCount;

        //If we come back from a level, open the page we've visited last.
        if (Persistent.CollectionToShow != -1)
        {
            // Clamped so a saved page from a save with fewer collections still opens a valid page.
            page = Mathf.Clamp(Persistent.CollectionToShow, 0, pageCount - 1);
            Persistent.CollectionToShow = -1;
        }

        UpdateDisplay();

        if (pageCount != pageNameTerms.Length)
        {
            Debug.LogError("Page name count doesn't match the amount of level collections!");
        }
    }

    public void OnLevelSelected()
    {
        // Locked pages ignore level presses. Their buttons only show locks.
        if (!pageUnlocked)
        {
            return;
        }

        if (!transition.Busy)
        {
            levelSequence.CollectionIndex = page;
            // Button index is one ahead of the level index because button 0 is the page nav.
            levelSequence.LevelIndex = index - 1;
            levelSequence.LevelSelected = true;

            transition.ScheduleTransition(LoadGameScene, TransitionType.Next);
        }
    }

    private void LoadGameScene()
    {
        SceneManager.LoadScene("Game");
    }

    public override void OnButtonUp()
    {
        //If we are on the page nav buttons...
        if (index == 0)
        {
            // Up from the nav button wraps to the last button, which is the end of the bottom row.
            index = buttonCount - 1;        //move to the bottom row
        }
        //If we are on a level...
        else
        {
            index -= gridWidth;             //move one row up
            if (index < 0)                  //if that brought us to the page nav button row...
            {
                // Moving up out of the top row lands on the nav button rather than wrapping.
                index = 0;                  //start over at row 0
            }
        }

        UpdateDisplay();
    }

    public override void OnButtonDown()
    {
        //If we are on the page nav buttons...
        if (index == 0)
        {
            // Down from the nav button goes to the first level, not to a matching column.
            index = 1;                      // move one button to the right
        }
        //If we are on a level...
        else
        {
            index += gridWidth;             //move one row down
            // Going below the bottom row returns to the nav button.
            if (index > buttonCount - 1)    //if we've exceeded the amount of buttons
                index = 0;                  //start over at row 0
        }

        UpdateDisplay();
    }

    public override void OnButtonRight()
    {
        //If we are on the page nav buttons...
        if(index == 0)
        {
            // On the nav button, left and right change the page and keep the selection on it.
            page++;

            if(page >= pageCount)
            {
                page = 0;
            }

            UpdateDisplay();
        }
        else
        {
            // On a level, left and right step through the buttons in row order and wrap at the
            // ends.
            index++;

            if (index >= buttonCount)
            {
                index = 0;
            }

            UpdateDisplay();
        }
    }

    public override void OnButtonLeft()
    {
        //If we are on the page nav buttons...
        if (index == 0)
        {
            page--;

            if (page < 0)
            {
                page = pageCount - 1;
            }

            UpdateDisplay();
        }
        else
        {
            index--;

            if (index < 0)
            {
                index = buttonCount - 1;
            }

            UpdateDisplay();
        }
    }

    /// <summary>
    /// Will maintain the display/UI of the menu. This takes care of selecting the current button via the index variable.
    /// </summary>
    protected override void UpdateDisplay()
    {
        foreach (MenuButton button in buttons)
        {
            button.Deselect();
        }

        if (buttonCount > 0)
        {
            if(buttons[index])
            {
                buttons[index].Select();
            }
        }

        // Page data is only redrawn while the nav button is selected, so leaving it keeps the last
        // page's buttons.
        if(index == 0)
        {
            OnPageChanged();
        }

        if(index != 0)
        {
            // When a level is selected, secretDisplay shows that level's number and name in place
            // of the page's secret count.
            string nameTerm = levelSequence.GetLevel(page, index - 1).GetComponent<Level>().LevelID;
            string description = LocalizationManager.GetTranslation(nameTerm);

            secretDisplay.text = string.Format("{0}. {1}", index, description);
        }
    }

    private void OnPageChanged()
    {
        CheckPageUnlocked();

        string term = pageNameTerms[page];

        pageNameDisplay.text = LocalizationManager.GetTranslation(term);

        string secretTerm = LocalizationManager.GetTranslation(secretCountTerm);

        if (pageUnlocked)
        {
            int secretPortalCount = 0;
            int totalSecretPearlsFound = 0;
            int levelsFinished = 0;

            // All level data is gathered first so the second loop can read it by grid position.
            List<LevelData> levelData = new List<LevelData>();

            // Fetched again because this can run from Open before Start has cached it.
            levelSequence = LevelSequence.instance;

            LevelCollection collectionOnPage = levelSequence.GetCollection(page);

            int levelsOnPageCount = collectionOnPage.LevelCount;

            //ERROR CHECKING
            if (levelsOnPageCount != levelsOnPage)
            {
                Debug.LogError("The amount of levelDatas fetched doesn't match the amount of levels on page! " + levelsOnPageCount + " != " + levelsOnPage);
                return;
            }

            GameData gameData = DataManager.GetData();

            for (int i = 0; i < levelsOnPageCount; i++)
            {
                Level level = collectionOnPage.GetLevel(i).GetComponent<Level>();
                levelData.Add(gameData.GetLevelData(level.LevelID));
            }

            for (int i = 0; i < levelsOnPage; i++)
            {
                //Get a couple of things
                LevelButton levelButton = buttons[i + 1].GetComponent<LevelButton>();
                Level level = collectionOnPage.GetLevel(i).GetComponent<Level>();
                LevelData data = levelData[i];

                //Count how many levels have a secret portal
                if(level.SecretPortal)
                {
                    secretPortalCount++;
                }

                //Count how many secrets were found and levels were completed
                if (data.secretState > 0)
                {
                    totalSecretPearlsFound++;
                }
                if (data.levelState > 0)
                {
                    levelsFinished++;
                }

                //Update the display of the level button (perhaps display a lock if the level is normal or show the amount of shells if the level is a boss level)
                if (levelButton.BossLevel)
                {
                    levelButton.UpdateDisplay(levelData[i], levelsFinished);
                }
                else
                {
                    levelButton.UpdateDisplay(levelData[i]);
                }
            }

            secretDisplay.text = string.Format("{0} {1}/{2}", secretTerm, totalSecretPearlsFound, secretPortalCount);
            return;
        }

        // Reached only for locked pages. Every level shows a lock, and the secret count is masked.
        for (int i = 0; i < levelsOnPage; i++)
        {
            buttons[i + 1].GetComponent<LevelButton>().SetLocked(true);
        }

        secretDisplay.text = secretTerm + " ?/?";
    }

    /// <summary>
    /// Checks if this page is unlocked. The first page is unlocked by default, but other pages may require a boss defeat to unlock.
    /// </summary>
    private void CheckPageUnlocked()
    {
        // Page n opens when the boss of page n-1 is beaten. Page 0 is always open.
        pageUnlocked = page == 0 || levelSequence.GetBossLevelBeaten(page - 1);
    }
}
