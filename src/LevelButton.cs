using UnityEngine;
using TMPro;

/// <summary>
/// A level-select button that shows completion shell and secret pearl state. A boss button is also
/// gated by the number of levels finished on its page.
/// </summary>
public class LevelButton : MenuButton, IClickable
{
    [Header("Level Button References")]
    [SerializeField] private GameObject progressDisplay;
    [SerializeField] private SpriteRenderer shell;
    [SerializeField] private SpriteRenderer secretPearl;
    [SerializeField] private SpriteRenderer lockDisplay;
    [SerializeField] private TextMeshPro bossUnlockDisplay;

    [Header("Level Button Settings")]
    [SerializeField] private bool bossLevel; //the corresponding level is a boss level and requires a certain amount of levels to be beaten before unlocking
    [SerializeField] private Sprite[] shells;
    [SerializeField] private Sprite[] secretPearls;

    private int levelsFinishedOnPage; //the amount of levels finished on the page this button is at, only relevant on boss buttons
    /// <summary>
    /// The default of 9 applies until the boss overload of UpdateDisplay sets it from the save
    /// settings.
    /// </summary>
    private int bossUnlockRequirement = 9; //the amount of levels needed to be beaten in order for the boss to be unlocked

    public bool BossLevel { get => bossLevel; }

    /// <summary>
    /// Update the shell display of the Button. Used in the final game.
    /// </summary>
    /// <param name="data"></param>
    public void UpdateDisplay(LevelData data)
    {
        SetLocked(false);
        // levelState indexes shells directly, so the shells array needs an entry for every
        // possible state.
        shell.sprite = shells[data.levelState];

        switch (data.secretState)
        {
            case SecretState.None:

                secretPearl.enabled = false;

                break;

            case SecretState.Unfound:

                secretPearl.enabled = true;
                // Index 0 is the unfound pearl and index 1 the found one.
                secretPearl.sprite = secretPearls[0];

                break;

            case SecretState.Found:

                secretPearl.enabled = true;
                secretPearl.sprite = secretPearls[1];

                break;
        }
    }

    /// <summary>
    /// Update the shell display of the Button and the boss lock display. Used in the final game.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="levelsFinishedOnPage"></param>
    public void UpdateDisplay(LevelData data, int levelsFinishedOnPage)
    {
        // With all levels unlocked the requirement drops to 0, so every boss passes the check
        // below.
        bossUnlockRequirement = DataManager.GetData().settings.allLevelsUnlocked ? 0 : 9;

        SetLocked(false);

        //if we have to update the display of a level that unlocks a boss...
        this.levelsFinishedOnPage = levelsFinishedOnPage;

        //if we've ugocked the boss level...
        if(levelsFinishedOnPage >= bossUnlockRequirement)
        {
            progressDisplay.SetActive(true);
            bossUnlockDisplay.enabled = false;

            // Once the boss is unlocked it is drawn like any other level.
            UpdateDisplay(data);
        }
        //if we haven't...
        else
        {
            progressDisplay.SetActive(false);

            bossUnlockDisplay.enabled = true;
            // For example, 6 levels done shows "6/9" in place of the shell.
            bossUnlockDisplay.text = string.Format("{0}/{1}", levelsFinishedOnPage, bossUnlockRequirement);
        }
    }

    /// <summary>
    /// Locked levels cannot be selected, and bosses cannot be selected if they're not unlocked yet (bosses will still attach the cursor though so the player can keep navigating).
    /// </summary>
    public override void OnButtonPress()
    {
        // A blocked boss returns without invoking, but it can still hold the selection so
        // navigation goes on.
        if(bossLevel && levelsFinishedOnPage < bossUnlockRequirement)
        {
            return;
        }

        onButtonPress.Invoke();
    }

    public void SetLocked(bool locked)
    {
        lockDisplay.enabled = locked;
        progressDisplay.SetActive(!locked);

        // Only boss buttons have a boss counter to hide. A locked page shows the lock and hides
        // both the shell and the counter.
        if (locked && bossLevel)
        {
            bossUnlockDisplay.enabled = false;
        }
    }

    /// <summary>
    /// A click through PlayerCursor presses the button as the menu controls do.
    /// </summary>
    public void OnLevelButtonClicked()
    {
        OnButtonPress();
    }
}
