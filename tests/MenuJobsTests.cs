/*
 * Drives the menu through a Session the way a player would. Each test writes a save (or none, for
 * a first launch), builds one command script with Cmd from the reusable step arrays, and plays it.
 * Shows then splits the output into one snapshot per show command that printed something, and the
 * tests check those snapshots by substring, with Session.Shown picking out one object's block.
 * Several tests also read session.Save after the run to check what was written.
 */
using System.Linq;
using Xunit;
using static Rules;

/// <summary>
/// Jobs 1 to 8: the menu, driven with the commands a player types.
/// </summary>
public class MenuJobsTests
{
    private static readonly string[] Up = Step("Vertical", 1, 1);
    private static readonly string[] Down = Step("Vertical", -1, 1);
    private static readonly string[] Right = Step("Horizontal", 1, 1);
    private static readonly string[] Left = Step("Horizontal", -1, 1);
    /// <summary>
    /// Submit followed by a short wait; the menu tests always wait after a press before the next
    /// step.
    /// </summary>
    private static readonly string[] Press = { "press Submit", "wait 0.1" };

    [Fact]
    public void FirstLaunchOpensSettingsLaterLaunchesTheMainPageWithTheSavedSettingsAndADamagedSaveFallsBackToDefaults()
    {
        using Session first = new Session();
        // No WriteSave call, so this session starts without any save and counts as a first launch.
        string output = first.Play("show");

        Assert.StartsWith("Settings1 | animator Open", Session.Shown(output, "Settings1"));
        // Shown returns an empty string here, which shows the main page has not been opened
        // alongside settings.
        Assert.Equal("", Session.Shown(output, "MainPage"));
        Assert.Contains("audio MusicMenu playing volume 0.2 ", Session.Shown(output, "MusicPlayer"));
        Assert.Contains("camera RGBA(0.05, 0.1, 0.2, 1)", Session.Shown(output, "MainCamera"));

        using Session later = new Session();
        later.WriteSave(SaveWith(Records(new[] { "BelieveInYourself" }, 1),
            ",\"musicVolume\":0.7,\"sfxVolume\":0.3,\"fullscreen\":false,\"screenWidth\":1280,\"screenHeight\":720"));
        output = later.Play("show");

        Assert.StartsWith("MainPage | animator Open", Session.Shown(output, "MainPage"));
        Assert.Equal("", Session.Shown(output, "Settings1"));
        Assert.Contains("screen 1280x720 windowed", output);
        Assert.Contains("audio MusicMenu playing volume 0.7 ", Session.Shown(output, "MusicPlayer"));
        Assert.Contains("volume 0.3", Session.Shown(output, "SFXPlayer"));

        using Session damaged = new Session();
        // The save is cut off partway through its JSON, so it cannot be parsed, and the game must
        // fall back to the same defaults as a first launch.
        damaged.WriteSave("{\"levelDatas\":[{\"lev");
        output = damaged.Play("show");

        Assert.Contains("Unable to load the GameData", output);
        Assert.StartsWith("Settings1 | animator Open", Session.Shown(output, "Settings1"));
        Assert.Contains("screen 1920x1080 fullscreen", output);
        Assert.Contains("volume 0.2 ", Session.Shown(output, "MusicPlayer"));
    }

    [Fact]
    public void VerticalWrapsSettingsPagesPageBothWaysEscapeReturnsToTheMainPageAndQuitEndsTheGame()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(new[] { "BelieveInYourself" }, 1)));
        string output = session.Play(Cmd(new[] { Up, new[] { "show Quit" }, Up, Press, Up, Right, new[] { "show Settings2" },
            Up, Left, new[] { "show Settings1", "press Escape", "show MainPage" }, Up, new[] { "press Submit", "show MenuController" } }));
        // Five show commands are sent but only four snapshots are expected (checked below),
        // because the last one follows the press on Quit, which ends the game before it can print.
        string[] shows = Shows(output);

        // From Play, one step up wraps to Quit, the bottom button of the main page.
        Assert.Contains("Quit at (0, -5) | MenuButton\n  Selected", shows[0]);
        Assert.Contains("Settings2 | animator Open", shows[1]);
        Assert.Contains("Settings1 | animator Open", shows[2]);
        Assert.Contains("MainPage | animator Open", shows[3]);
        Assert.Contains("Play | MenuButton\n    Selected", shows[3]);
        Assert.Equal(4, shows.Length);
    }

    [Fact]
    public void LevelSelectionShowsTheSaveLocksTheNextPageUntilTheBossNamesTheLevelAndOpensItInGame()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(new[] { "BelieveInYourself" }, 2) + "," + Records(new[] { "FloorIsLava" }, 1, 2)));
        string output = session.Play(Cmd(new[] { Press, new[] { "show Level2", "show Level12" }, Right, new[] { "show LevelSelection" },
            Left, Down, Right, new[] { "show SecretCount", "press Submit", "show Transition", "wait 0.6", "show FloorIsLava" } }));
        string[] shows = Shows(output);

        // shows[0] is Level2, the FloorIsLava record, and shows[1] is the boss on Level12.
        Assert.Contains("Shell at (2, -1) | sprite ShellFinished", shows[0]);
        Assert.Contains("SecretPearl at (2, -1) | sprite PearlFound RGBA(1, 1, 1, 1)\n", shows[0]);
        // 2/9 counts the two finished levels of the page: BelieveInYourself with state 2 and
        // FloorIsLava with state 1.
        Assert.Contains("BossCounter at (6, -5) | text \"2/9\"\n", shows[1]);
        // shows[2] is page 2 after Right. Its boss is not beaten, so it shows locks, "?/?" and no
        // shells.
        Assert.Contains("PageName | text \"The Depths\"", shows[2]);
        Assert.Contains("SecretCount | text \"Secrets ?/?\"", shows[2]);
        Assert.Contains("Lock at (0, -1) | sprite Lock RGBA(1, 1, 1, 1)\n", shows[2]);
        Assert.DoesNotContain("Shell", shows[2]);
        // After Left, Down and Right the selection is back on page 1 at Level2, and SecretCount
        // names that level.
        Assert.Contains("text \"2. The Floor Is Lava\"", shows[3]);
        Assert.Contains("animator Next", shows[4]);
        Assert.StartsWith(" FloorIsLava\nFloorIsLava(Clone) | Level", shows[5]);
    }

    [Fact]
    public void ClickingALevelOfTheCollectionMenuOpensGameOnThatLevel()
    {
        using Session session = new Session();
        // No save is written, yet the click still opens a level directly and skips the
        // first-launch settings page.
        string output = session.Play("click Pick3", "wait 0.5", "show");

        Assert.StartsWith("LaserAlarm(Clone) | Level", Session.Shown(output, "LaserAlarm"));
        Assert.Contains("Fly(Clone)", output);
        Assert.Contains("last Click", Session.Shown(output, "SFXPlayer"));
        Assert.Equal("", Session.Shown(output, "Settings1"));
    }

    [Fact]
    public void SettingsChangeLanguageVolumesVideoAndTogglesAndDeleteProgressErasesAfterItsStepsWithAFlash()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(new[] { "BelieveInYourself" }, 2), ",\"firstLaunch\":true,\"screenWidth\":1280,\"screenHeight\":720"));
        string output = session.Play(Cmd(new[]
        {
            new[] { "show Settings1" }, Right, Down, Right, Down, Left, Down, Right, Down, Press, new[] { "show Settings1", "show MusicPlayer", "show SFXPlayer" },
            Down, Right, Press, Up, Up, Up, Press, Down, Press, Press, Left, Press, Press, new[] { "show Flash" }, Press,
            new[] { "show Flash", "show DeleteProgress", "press Cancel", "wait 0.1" }, Press, new[] { "show Level1" }, Right, new[] { "show" }
        }));
        // The first snapshot is checked on its own below, from the unchanged save, so here
        // shows[k] is the (k+2)th show command.
        string[] shows = Shows(output).Skip(1).ToArray();

        Assert.Contains("Value at (0, -3) | text \"1280/720\"", Shows(output)[0]);
        Assert.Contains("NativeName | text \"Deutsch\"", shows[0]);
        Assert.Contains("EnglishName | text \"(German)\"", shows[0]);
        // The save sets no music volume, so it starts at the default 0.2, and one Right step of
        // 0.05 gives 0.25.
        Assert.Contains("Value at (0, -1) | text \"0.25\"", shows[0]);
        Assert.Contains("Value at (0, -2) | text \"0.45\"", shows[0]);
        Assert.Contains("Value at (0, -3) | text \"1600/900\"", shows[0]);
        Assert.Contains("Value at (0, -4) | text \"Fenster\"", shows[0]);
        Assert.Contains("volume 0.25", shows[1]);
        Assert.Contains("volume 0.45", shows[2]);
        // shows[3] and shows[4] are taken before and after the third delete-progress press; only
        // the third press starts the Flash animation.
        Assert.Contains("Flash | animator  |", shows[3]);
        Assert.Contains("Flash | animator Flash |", shows[4]);
        // After the Cancel, all three delete-progress steps are off again.
        Assert.Equal(3, shows[5].Split("sprite ToggleOff").Length - 1);
        // Level1 went from state 2 (finished shell) to an empty shell, so the progress was erased.
        Assert.Contains("Shell at (0, -1) | sprite ShellEmpty", shows[6]);
        Assert.Contains("screen 1600x900 windowed", shows[7]);
        // Page 2 is open without beating a boss because allLevelsUnlocked is now true, and its
        // texts follow the German language chosen earlier.
        Assert.Contains("PageName | text \"Die Tiefen\"", shows[7]);
        Assert.Contains("SecretCount | text \"Geheimnisse 0/0\"", shows[7]);
        Assert.Contains("\"musicVolume\":0.25,\"sfxVolume\":0.45,\"fullscreen\":false,\"screenWidth\":1600,\"screenHeight\":900", session.Save);
        Assert.Contains("\"firstLaunch\":false,\"allLevelsUnlocked\":true,\"immortality\":true", session.Save);
        Assert.Contains("\"levelDatas\":[]", session.Save);
    }

    [Fact]
    public void SkinsShowLockedProgressAndAnUnlockedSkinIsChosenRespawnedInTheMenuAndPlayed()
    {
        // Eight levels with state 2 make the "Pearls (8/8)" requirement for Puffin complete, so
        // that skin is unlocked.
        string[] ids = { "BelieveInYourself", "FloorIsLava", "LaserAlarm", "TrialOfCunning", "UpsideDown", "LaunchPad", "Treasures", "Fishball" };
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(ids, 2)));
        string output = session.Play(Cmd(new[]
        {
            Down, Press, Right, new[] { "wait 1.8", "show Skins", "wait 3.6", "show Puffin" }, Right, new[] { "show Skins", "press Cancel", "wait 0.1" },
            Press, Down, Press, new[] { "wait 0.6", "show BelieveInYourself" }
        }));
        string[] shows = Shows(output);

        // The preview fish is respawned in the menu as Puffin, moving with a nonzero spin, in
        // place of the Fly asserted absent on the next line.
        Assert.Matches(@"Puffin\(Clone\) at \(6, 0\) \| velocity \([^)]*\) spin -?[1-9]", shows[0]);
        Assert.DoesNotContain("Fly(Clone)", shows[0]);
        Assert.Contains("FishName | text \"Puffin\"", shows[0]);
        Assert.Contains("UnlockRequirement | text \"Pearls (8/8)\"", shows[0]);
        Assert.Contains("FishPreview | sprite PuffinFull", shows[0]);
        // shows[1] is the second look at Puffin, taken 3.6 seconds later, when it is playing its
        // Jump animation.
        Assert.Contains("| animator Jump", shows[1]);
        Assert.Contains("FishName | text \"Willy\"", shows[2]);
        // Willy needs three secrets, and no record here has any, so its preview shows UnknownSkin.
        Assert.Contains("UnlockRequirement | text \"Secrets found (0/3)\"", shows[2]);
        Assert.Contains("FishPreview | sprite UnknownSkin", shows[2]);
        Assert.Contains("Puffin(Clone)", shows[2]);
        // shows[3] is the level run, which uses Puffin; the save stores the choice as skin index
        // 1.
        Assert.Contains("Puffin(Clone)", shows[3]);
        Assert.Contains("\"fishSkinChosen\":1", session.Save);
    }

    [Fact]
    public void CreditsPageEachWayAndHideTheDisplaysPastTheLastCredit()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(new[] { "BelieveInYourself" }, 1)));
        string output = session.Play(Cmd(new[]
        {
            Down, Down, Press, new[] { "show Credits" }, Right, new[] { "show Credits" }, Right, new[] { "show Credits" }, Left, new[] { "show Credits" }
        }));
        string[] shows = Shows(output);

        Assert.Contains("IconLeft at (0, 1) | sprite IconCode RGBA(1, 1, 1, 1)\n", shows[0]);
        Assert.Contains("CreditText at (0, 1) | text \"Programming\"\n", shows[0]);
        Assert.Contains("CreditText at (0, 2) | text \"Art\"\n", shows[0]);
        // The second page holds only one credit, so the second slot's frame and text are switched
        // off.
        Assert.Contains("CreditText at (0, 1) | text \"Music\"\n", shows[1]);
        Assert.Contains("Frame at (0, 2) | sprite CreditFrame RGBA(1, 1, 1, 1) (off)", shows[1]);
        Assert.Contains("CreditText at (0, 2) | text \"Art\" (off)", shows[1]);
        // A second Right goes past the last page and back to the first, and the Left after it goes
        // from the first page to the last.
        Assert.Contains("CreditText at (0, 1) | text \"Programming\"\n", shows[2]);
        Assert.Contains("CreditText at (0, 2) | text \"Art\"\n", shows[2]);
        Assert.Contains("CreditText at (0, 1) | text \"Music\"\n", shows[3]);
        Assert.Contains("CreditText at (0, 2) | text \"Art\" (off)", shows[3]);
    }

    [Fact]
    public void ControlIconsSwitchTogetherEveryThreeSecondsWithASoundAndTheButtonDisplayCycles()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(new[] { "BelieveInYourself" }, 1)));
        string output = session.Play(Cmd(new[]
        {
            Up, Up, Up, new[] { "press Submit", "wait 0.1", "show Controls", "wait 1.4", "show ButtonDisplay", "wait 1", "show Controls", "show SFXPlayer",
            "wait 0.8", "show Controls", "show SFXPlayer", "wait 3", "show Controls" }
        }));
        string[] shows = Shows(output);

        // The control icons start on keyboard sprites, and the button display on ButtonA.
        Assert.Contains("JumpControl | sprite KeyboardJump", shows[0]);
        Assert.Contains("GhostControl | sprite KeyboardGhost", shows[0]);
        Assert.Contains("animator MultipleSprites | sprite ButtonA", shows[0]);
        // After 1.4 more seconds the button display has moved to ButtonB, while the icons have not
        // changed.
        Assert.Contains("sprite ButtonB", shows[1]);
        Assert.Contains("JumpControl | sprite KeyboardJump", shows[2]);
        Assert.Contains("sprite ButtonC", shows[2]);
        // The last sound is still the Press from opening the page, so no switch has played yet.
        Assert.Contains("last Press", shows[3]);
        // By this point more than three seconds have passed since the page opened, so both icons
        // have changed together to gamepad, the display is back on ButtonA, and the Switch sound
        // has played.
        Assert.Contains("JumpControl | sprite GamepadJump", shows[4]);
        Assert.Contains("GhostControl | sprite GamepadGhost", shows[4]);
        Assert.Contains("sprite ButtonA", shows[4]);
        Assert.Contains("last Switch", shows[5]);
        // Three seconds after that, both icons are back on keyboard.
        Assert.Contains("JumpControl | sprite KeyboardJump", shows[6]);
        Assert.Contains("GhostControl | sprite KeyboardGhost", shows[6]);
    }
}
