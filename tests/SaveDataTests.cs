/*
 * Finishes level 1 and raises the music in one launch, checks the written save, then launches
 * again on that save to see both values restored.
 */
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void FinishedLevelAndVolumeAreSavedAndLoadedOnTheNextLaunch()
    {
        using Session session = new Session();
        // One step down then right raises the music from the default 0.2 to 0.25; the rest reaches
        // level 1 and finishes it through Exit.
        session.Play(
            "axis Vertical -1", "axis Vertical 0", "axis Horizontal 1", "axis Horizontal 0",
            "press Cancel", "wait 0.1", "press Submit", "wait 0.1",
            "axis Vertical -1", "axis Vertical 0", "press Submit", "wait 1.5", "enter Exit", "wait 0.1");

        Assert.Contains("{\"levelState\":2,\"secretState\":0,\"levelID\":\"BelieveInYourself\"}", session.Save);
        Assert.Contains("\"musicVolume\":0.25", session.Save);

        string output = session.Play("show MusicPlayer", "press Submit", "wait 0.1", "show Level1");

        Assert.Contains("volume 0.25", Session.Shown(output, "MusicPlayer"));
        Assert.Contains("sprite ShellPerfect", Session.Shown(output, "Shell"));
    }
}
