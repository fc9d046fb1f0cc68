/*
 * Routes keyboard and controller input to the current MenuPage and switches pages. Start opens the
 * settings page on first launch, level selection when returning from a level, and the main page
 * otherwise. Each frame, GetInput turns submit, cancel and the directional axes into calls on the
 * current page, with sounds. OpenPage deactivates every page in both lists before activating and
 * opening the chosen one, so only one page is shown. Settings pages cycle in list order with
 * wraparound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Contains a reference to the main menu pages and the functions to manage those pages.
/// </summary>
public class MenuController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private List<MenuPage> mainPages;
    [SerializeField] private List<MenuPage> settingsPages;
    private int settingsPageCount;

    private float deadZone = 0.2f; // how far is joystick offset must be to be registered
    private float inputCDMax = 0.175f; // how long the controller must wait before moving to the next button in the selection

    [Header("Settings")]
    [SerializeField] private AudioClip selectSFX;
    [SerializeField] private AudioClip pressSFX;

    private MenuPage currentPage;
    private SFXPlayer sfxPlayer;
    private float inputCD;

    private void Start()
    {
        SettingsData settingsData = DataManager.GetData().settings;

        if (settingsData.firstLaunch)
        {
            settingsData.firstLaunch = false;

            OpenPage(settingsPages[0]);
        }
        else if(Persistent.OpenLevelSelection)
        {
            Persistent.OpenLevelSelection = false;
            OpenPage(mainPages[1]);

            AchievementManager.instance.SyncAchievementsWithSteam();
        }
        else
        {
            OpenPage(mainPages[0]);
        }

        MusicPlayer.instance.OnLevelChanged(LevelType.Menu);
        MainCamera.instance.OnLevelChanged(LevelType.Menu);

        sfxPlayer = SFXPlayer.instance;

        settingsPageCount = settingsPages.Count;
    }

    private void Update()
    {
        GetInput();
    }

    /// <summary>
    /// Input handling
    /// </summary>
    private void GetInput()
    {
        // Submit and cancel are checked before the cooldown, so they respond even while
        // directional repeat is throttled; each one also restarts the cooldown.
        if(Input.GetButtonDown("Submit") || Input.GetKeyDown(KeyCode.Return))
        {
            currentPage.OnButtonPress();
            sfxPlayer.PlaySFX(false, pressSFX);
            inputCD = inputCDMax;
            return;
        }

        if(Input.GetButtonDown("Cancel") || Input.GetButtonDown("Escape"))
        {
            ReturnToMainMenu();
            sfxPlayer.PlaySFX(false, pressSFX);
            inputCD = inputCDMax;
            return;
        }

        // GetAxisRaw is unsmoothed, so the dead zone alone filters out small stick drift.
        float inputVertical = Input.GetAxisRaw("Vertical");
        float inputHorizontal = Input.GetAxisRaw("Horizontal");

        // The cooldown throttles held directions: while an axis stays off centre, a move repeats
        // every 0.175 seconds. Releasing both axes to zero clears the cooldown, so the next tap
        // registers at once.
        if (inputCD > 0)
        {
            if(Mathf.Approximately(inputVertical, 0) && Mathf.Approximately(inputHorizontal, 0))
            {
                inputCD = 0;
            }
            else
            {
                inputCD -= Time.deltaTime;
            }

            return;
        }

        // Vertical takes priority over horizontal when both exceed the dead zone, and only one
        // move happens per frame.
        if (Mathf.Abs(inputVertical) > deadZone) // VERTICAL INPUT DETECTED
        {
            sfxPlayer.PlaySFX(false, selectSFX);

            if (inputVertical > 0)
            {
                currentPage.OnButtonUp();
            }
            else
            {
                currentPage.OnButtonDown();
            }

            inputCD = inputCDMax;

            return;
        }

        if (Mathf.Abs(inputHorizontal) > deadZone) // HORIZONTAL INPUT DETECTED
        {
            sfxPlayer.PlaySFX(false, selectSFX);

            if (inputHorizontal > 0)
            {
                currentPage.OnButtonRight();
            }
            else
            {
                currentPage.OnButtonLeft();
            }

            inputCD = inputCDMax;

            return;
        }
    }

    /// <summary>
    /// Opens a MenuPage and closes all other open pages.
    /// </summary>
    /// <param name="page"></param>
    public void OpenPage(MenuPage page)
    {
        // currentPage is set first; CloseAllPages then deactivates it along with every other page
        // before it is reactivated and opened.
        currentPage = page;

        CloseAllPages();

        currentPage.gameObject.SetActive(true);
        currentPage.Open();
    }

    private void CloseAllPages()
    {
        foreach(MenuPage page in mainPages)
        {
            page.gameObject.SetActive(false);
        }

        foreach(MenuPage page in settingsPages)
        {
            page.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the application.
    /// </summary>
    public void CloseApplication()
    {
        Application.Quit();
    }

    /// <summary>
    /// Opens the first page in the MenuPages list.
    /// </summary>
    public void ReturnToMainMenu()
    {
        // Skipping when the main page is already active stops a cancel press from replaying its
        // open animation and resetting its selection to the first button.
        if (!mainPages[0].gameObject.activeSelf)
        {
            OpenPage(mainPages[0]);
        }
    }

    public void SettingsPageNext()
    {
        int index = GetSettingsPageIndex();

        index++;

        if(index >= settingsPageCount)
        {
            index = 0;
        }

        OpenPage(settingsPages[index]);
    }

    public void SettingsPagePrevious()
    {
        int index = GetSettingsPageIndex();

        index--;

        if(index < 0)
        {
            index = settingsPageCount - 1;
        }

        OpenPage(settingsPages[index]);
    }

    private int GetSettingsPageIndex()
    {
        // If a main page is current, this falls back to index 0, so next opens the second settings
        // page and previous opens the last one.
        if(!settingsPages.Contains(currentPage))
        {
            Debug.LogError("No open settings page found, returning the first settings page instead.");
            return 0;
        }

        return settingsPages.IndexOf(currentPage);
    }
}
