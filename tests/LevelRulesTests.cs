using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Rules;

/// <summary>
/// Playing levels: the jump counter, the level state saved at the exit, moving along the sequence,
/// and a collection's index bounds.
/// </summary>
public class LevelRulesTests
{
    /// <summary>
    /// Level 1 requires 3 jumps: the counter shows what is left, down to -9 at most, and the pearl
    /// hides once the jumps exceed the requirement.
    /// </summary>
    [Theory]
    [InlineData(3, "0", false)]
    [InlineData(4, "-1", true)]
    [InlineData(13, "-9", true)]
    public void JumpCounterStopsAtMinusNineAndHidesThePearlPastTheRequirement(int jumps, string left, bool hidden)
    {
        using Session session = new Session();
        session.WriteSave(SaveWith());

        string output = session.Play(Cmd(ToLevel(1), Jumps(jumps), "show JumpsLeft", "show Pearl"));

        Assert.Contains($"text \"{left}\"", Session.Shown(output, "JumpsLeft"));
        Assert.Equal(hidden, Session.Shown(output, "Pearl").Contains("HidePearl"));
    }

    /// <summary>
    /// The exit saves 2 (perfect) with jumps up to the requirement (3), else 1 (finished); a saved
    /// state is never lowered.
    /// </summary>
    [Theory]
    [InlineData(0, 3, 2)]
    [InlineData(0, 4, 1)]
    [InlineData(1, 3, 2)]
    [InlineData(2, 4, 2)]
    public void TheExitSavesPerfectOnlyWithinTheJumpsRequiredAndNeverLowersTheState(int saved, int jumps, int state)
    {
        using Session session = new Session();
        session.WriteSave(SaveWith(Records(new[] { "BelieveInYourself" }, saved)));

        session.Play(Cmd(ToLevel(1), Jumps(jumps), "enter Exit", "wait 0.1"));

        Assert.Contains($"{{\"levelState\":{state},\"secretState\":0,\"levelID\":\"BelieveInYourself\"}}", session.Save);
    }

    /// <summary>
    /// Next and Previous stay at the very first and very last levels of the sequence.
    /// </summary>
    [Theory]
    [InlineData(0, 1, "Previous", "BelieveInYourself")]
    [InlineData(1, 12, "Next", "Hell06")]
    public void NextAndPreviousStayAtTheVeryFirstAndLastLevels(int page, int level, string button, string expected)
    {
        using Session session = new Session();
        session.WriteSave(SaveWith("", ",\"allLevelsUnlocked\":true"));

        string output = session.Play(Cmd(ToLevel(level, page), "press " + button, "wait 1.5", "show " + expected));

        Assert.StartsWith(expected + "(Clone) | Level", Session.Shown(output, expected));
    }

    /// <summary>
    /// An index outside the collection gives its first level; the last index is still its own.
    /// </summary>
    [Theory]
    [InlineData(-1, 0)]
    [InlineData(3, 0)]
    [InlineData(2, 2)]
    public void ACollectionGivesItsFirstLevelForAnIndexOutOfRange(int index, int expected)
    {
        LevelCollection collection = ScriptableObject.CreateInstance<LevelCollection>();
        collection.levels = new List<GameObject> { new GameObject("A"), new GameObject("B"), new GameObject("C") };

        Assert.Same(collection.levels[expected], collection.GetLevel(index));
    }
}
