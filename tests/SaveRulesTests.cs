using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Rules;

/// <summary>
/// The save: loading, the refused save, erasing, and what is worked out from it at launch (skins,
/// achievements).
/// </summary>
public class SaveRulesTests
{
    /// <summary>
    /// An empty save gives the defaults: music 0.2, SFX 0.5, the first launch's settings page.
    /// </summary>
    [Fact]
    public void AnEmptySaveLoadsTheDefaults()
    {
        using Session session = new Session();
        session.WriteSave("");

        string output = session.Play("show MusicPlayer", "show SFXPlayer", "show Settings1");

        Assert.Contains("GameData file is empty", output);
        Assert.Contains("volume 0.2 ", Session.Shown(output, "MusicPlayer"));
        Assert.Contains("volume 0.5 ", Session.Shown(output, "SFXPlayer"));
        Assert.NotEqual("", Session.Shown(output, "Settings1"));
    }

    /// <summary>
    /// Nothing is written while no level has a record; once level selection has made records, the
    /// same change is saved.
    /// </summary>
    [Fact]
    public void SavingIsRefusedUntilALevelHasARecord()
    {
        using Session session = new Session();
        string[] raiseMusic = Cmd(Step("Vertical", -1, 1), Step("Horizontal", 1, 1));

        string output = session.Play(raiseMusic);

        Assert.Contains("Interrupting the saving progress", output);
        Assert.False(File.Exists(session.SavePath));

        session.Play(Cmd("press Cancel", "wait 0.1", "press Submit", "wait 0.1", "press Cancel", "wait 0.1",
            Step("Vertical", 1, 2), "press Submit", "wait 0.1", raiseMusic));

        Assert.Contains("\"musicVolume\":0.25", session.Save);
        Assert.Contains("\"levelID\":\"BelieveInYourself\"", session.Save);
    }

    /// <summary>
    /// EraseData does nothing unconfirmed and deletes the file when asked to delete everything
    /// (in-process: the player reaches only its level-data branch).
    /// </summary>
    [Fact]
    public void EraseDataDeletesTheFileOnlyWhenConfirmedToDeleteEverything()
    {
        string path = Path.GetTempFileName();
        DataManager.dataPath = path;

        DataManager.EraseData(false, true);
        Assert.True(File.Exists(path));
        DataManager.EraseData(true, true);
        Assert.False(File.Exists(path));
    }

    /// <summary>
    /// Each skin's rule at its threshold and one below: pearls (perfect levels plus finished
    /// secrets) 8/32/64, secrets found 3/9/18. A locked skin shows the unknown sprite.
    /// </summary>
    [Theory]
    [InlineData(6, 1, 1, 1, "7/8", "UnknownSkin")]
    [InlineData(6, 2, 2, 1, "8/8", "PuffinFull")]
    [InlineData(0, 2, 0, 2, "2/3", "UnknownSkin")]
    [InlineData(0, 3, 0, 2, "3/3", "WillyFull")]
    [InlineData(31, 0, 0, 3, "31/32", "UnknownSkin")]
    [InlineData(32, 0, 0, 3, "32/32", "Dr0nFull")]
    [InlineData(0, 8, 0, 4, "8/9", "UnknownSkin")]
    [InlineData(0, 9, 0, 4, "9/9", "ScaleFull")]
    [InlineData(63, 0, 0, 5, "63/64", "UnknownSkin")]
    [InlineData(64, 0, 0, 5, "64/64", "TenniFull")]
    [InlineData(0, 17, 0, 6, "17/18", "UnknownSkin")]
    [InlineData(0, 18, 0, 6, "18/18", "QuestiFull")]
    public void ASkinUnlocksAtItsThreshold(int perfect, int secretsFound, int secretsFinished, int skin, string progress, string sprite)
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(string.Join(",", new[]
        {
            Records("P", perfect, 2), Records("F", secretsFinished, 0, 2), Records("S", secretsFound - secretsFinished, 0, 1)
        }.Where(r => r != ""))));

        string output = session.Play(Cmd(Step("Vertical", -1, 1), "press Submit", "wait 0.1", Step("Horizontal", 1, skin), "show Skins"));

        Assert.EndsWith($"({progress})\"", Session.Shown(output, "UnlockRequirement"));
        Assert.Contains("sprite " + sprite + " ", Session.Shown(output, "FishPreview"));
    }

    /// <summary>
    /// Achievements restored at launch from the save, at their thresholds and one below:
    /// 15 perfect levels, 5 finished secrets, 35 flushes, 4 unlocked skins (32 pearls, 3 secrets),
    /// 30 finished levels.
    /// </summary>
    [Theory]
    [InlineData(14, 0, 0, "Strategist", false)]
    [InlineData(15, 0, 0, "Strategist", true)]
    [InlineData(0, 4, 0, "Explorer", false)]
    [InlineData(0, 5, 0, "Explorer", true)]
    [InlineData(0, 0, 34, "SewerDweller", false)]
    [InlineData(0, 0, 35, "SewerDweller", true)]
    [InlineData(28, 3, 0, "AquariumOwner", false)]
    [InlineData(29, 3, 0, "AquariumOwner", true)]
    [InlineData(29, 0, 0, "Menace", false)]
    [InlineData(30, 0, 0, "Menace", true)]
    public void AchievementsAreRestoredFromTheSaveAtTheirThresholds(int perfect, int secretsFinished, int flushes, string achievement, bool unlocked)
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(string.Join(",", new[] { Records("P", perfect, 2), Records("F", secretsFinished, 0, 2) }.Where(r => r != "")), "", flushes));

        string output = session.Play();

        Assert.Equal(unlocked, output.Contains("Player unlocked a new achievement: " + achievement + "\n"));
    }

    /// <summary>
    /// Strategist, restored at launch, is met again by a new perfect level and synced on the return
    /// to the menu, and is logged once; that level, the 30th finished, unlocks Menace.
    /// </summary>
    [Fact]
    public void AnAchievementUnlockIsLoggedOnce()
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records("P", 29, 2)));

        string output = session.Play(Cmd(ToLevel(1), "enter Exit", "wait 3", "press Escape", "wait 2"));

        Assert.Contains("\"levelState\":2,\"secretState\":0,\"levelID\":\"BelieveInYourself\"", session.Save);
        Assert.Single(Regex.Matches(output, "new achievement: Strategist"));
        Assert.Single(Regex.Matches(output, "new achievement: Menace"));
        Assert.DoesNotContain("SewerDweller", output);
    }
}
