using System.Linq;
using Xunit;
using static Rules;

/// <summary>
/// Menu pages: navigation at their edges, locked level pages and bosses, credits paging, settings
/// bounds and the delete progress steps.
/// </summary>
public class MenuRulesTests
{
    [Fact]
    public void MenuPageSelectionWrapsAtBothEnds()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith());

        string output = session.Play(Cmd(Step("Vertical", 1, 1), "show MainPage", Step("Vertical", -1, 1), "show MainPage"));

        Assert.Equal(new[] { "Quit", "Play" }, Shows(output).Select(SelectedButton));
    }

    [Fact]
    public void SelectionGridLeavesItsTopAndBottomRowsForTheNavButton()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith());

        string output = session.Play(Cmd("press Submit", "wait 0.1",
            Repeat(4, Cmd(Step("Vertical", -1, 1), "show LevelSelection")),
            Repeat(4, Cmd(Step("Vertical", 1, 1), "show LevelSelection")),
            Step("Vertical", -1, 1), "show LevelSelection", Step("Vertical", 1, 1), "show LevelSelection"));

        Assert.Equal(new[] { "Level1", "Level5", "Level9", "PageNav", "Level12", "Level8", "Level4", "PageNav", "Level1", "PageNav" },
            Shows(output).Select(SelectedButton));
    }

    /// <summary>
    /// Page 2 opens once the boss of page 1 is finished or all levels are unlocked; until then it
    /// shows locks and "?/?" and a level press is ignored.
    /// </summary>
    [Theory]
    [InlineData(0, false, true)]
    [InlineData(1, false, false)]
    [InlineData(0, true, false)]
    public void APageIsLockedUntilThePreviousBossIsBeaten(int bossState, bool allUnlocked, bool locked)
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(new[] { "AquariumBoss" }, bossState), allUnlocked ? ",\"allLevelsUnlocked\":true" : ""));

        string output = session.Play(Cmd("press Submit", "wait 0.1", Step("Horizontal", 1, 1), "show Level1", "show SecretCount",
            Step("Vertical", -1, 1), "press Submit", "wait 1.5", "show Sewers01"));

        Assert.Equal(locked, !Session.Shown(output, "Lock").EndsWith("(off)"));
        Assert.Equal(locked, Session.Shown(output, "SecretCount").Contains("?/?"));
        Assert.Equal(!locked, Session.Shown(output, "Sewers01") != "");
    }

    /// <summary>
    /// The boss shows "n/9" and ignores presses until 9 levels of its page are finished (none
    /// needed with all levels unlocked).
    /// </summary>
    [Theory]
    [InlineData(8, false, "8/9")]
    [InlineData(9, false, null)]
    [InlineData(0, true, null)]
    public void TheBossCountsFinishedLevelsUntilNine(int finished, bool allUnlocked, string counter)
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(AquariumIDs.Take(finished), 1), allUnlocked ? ",\"allLevelsUnlocked\":true" : ""));

        string output = session.Play(Cmd("press Submit", "wait 0.1", Step("Vertical", 1, 1), "show Level12",
            "press Submit", "wait 1.5", "show AquariumBoss"));

        string shown = Session.Shown(output, "BossCounter");
        Assert.Equal(counter == null, shown.EndsWith("(off)"));
        Assert.Equal(counter == null, Session.Shown(output, "Shell") != "");
        Assert.Equal(counter == null, Session.Shown(output, "AquariumBoss") != "");
        if (counter != null)
        {
            Assert.Contains($"text \"{counter}\"", shown);
        }
    }

    /// <summary>
    /// Volumes step 0.05 and stop at 0 and 1, on the display and the player.
    /// </summary>
    [Theory]
    [InlineData("Music", 1, -1, 5, "0")]
    [InlineData("Music", 1, 1, 17, "1")]
    [InlineData("SFX", 2, -1, 11, "0")]
    [InlineData("SFX", 2, 1, 11, "1")]
    public void VolumeStaysWithinZeroAndOne(string row, int down, int direction, int steps, string bound)
    {
        using Session session = new Session();

        string output = session.Play(Cmd(Step("Vertical", -1, down), Step("Horizontal", direction, steps), "show " + row, "show " + row + "Player"));

        Assert.Contains($"text \"{bound}.00\"", Session.Shown(output, "Value"));
        Assert.Contains($"volume {bound} ", Session.Shown(output, row + "Player"));
    }

    /// <summary>
    /// Each press lights one of the three steps; left takes one back, never below none, so three
    /// presses after that light all three without erasing.
    /// </summary>
    [Fact]
    public void DeleteProgressLeftTakesAStepBackDownToNone()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith());

        string output = session.Play(Cmd(ToDeleteProgress, Repeat(2, "press Submit", "wait 0.1"), "show DeleteProgress",
            Step("Horizontal", -1, 1), "show DeleteProgress", Step("Horizontal", -1, 2), Repeat(3, "press Submit", "wait 0.1"), "show DeleteProgress"));

        string[] lit = Shows(output).Select(s => string.Concat(new[] { "Step1", "Step2", "Step3" }.Select(step => Session.Shown(s, step).Contains("ToggleOn") ? 1 : 0))).ToArray();
        Assert.Equal(new[] { "110", "100", "111" }, lit);
        Assert.DoesNotContain("erased", output);
    }

    /// <summary>
    /// From the main page: the settings button, then settings page 2's delete progress button.
    /// </summary>
    public static readonly string[] ToDeleteProgress = Cmd(Step("Vertical", 1, 2), "press Submit", "wait 0.1",
        Step("Vertical", 1, 1), Step("Horizontal", 1, 1), Step("Vertical", 1, 2));
}
