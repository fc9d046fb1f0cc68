/*
 * Plays the game through Session and checks what it prints and what it saves. Each test writes a
 * save JSON with every level unlocked, types a list of commands that first opens a level from the
 * selection, and asserts on the transcript and on session.Save. Start builds the save and Open
 * turns a level number into the selection's page and position ahead of the commands. After and
 * Count cut and count the transcript, so they depend on each typed command showing there as its
 * own line "> command".
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Rules;

/// <summary>
/// Jobs 10 to 20 of jobs.md, played from the menu with typed commands on a save that has every
/// level unlocked.
/// </summary>
public class LevelJobsTests
{
    /// <summary>
    /// Leaves the settings object open so that Start can add more settings before closing it.
    /// </summary>
    private const string Unlocked = "\"settings\":{\"firstLaunch\":false,\"allLevelsUnlocked\":true";

    /// <summary>
    /// A session whose save has every level unlocked, more settings and then more members if given.
    /// </summary>
    private static Session Start(string settings = "", string members = "")
    {
        Session session = new Session();
        // Closes settings, then the root. Start(",\"immortality\":true") gives
        // {"settings":{"firstLaunch":false,"allLevelsUnlocked":true,"immortality":true}}. Members
        // must therefore begin with a comma, as in ",\"levelDatas\":[...]".
        session.WriteSave("{" + Unlocked + settings + "}" + members + "}");
        return session;
    }

    /// <summary>
    /// Level N of the selection (13 and on: the second page), then the given commands.
    /// </summary>
    private static string[] Open(int level, params string[] then) => Cmd(ToLevel((level - 1) % 12 + 1, (level - 1) / 12), then);

    /// <summary>
    /// What was printed from the last typing of that command, up to the first typing of the other.
    /// </summary>
    private static string After(string output, string command, string until = null)
    {
        // The "> " prefix and the trailing newline keep "wait 1" from matching "wait 1.3".
        // LastIndexOf picks the last typing, so two "press Ghost" commands give the text after the
        // second one. If the command was never typed, LastIndexOf returns -1 and Substring throws.
        // That also holds when until is missing after that point.
        string after = output.Substring(output.LastIndexOf("> " + command + "\n"));
        return until == null ? after : after.Substring(0, after.IndexOf("> " + until + "\n"));
    }

    /// <summary>
    /// Regex.Escape makes brackets and dots count literally, and each non-overlapping occurrence
    /// counts once.
    /// </summary>
    private static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

    [Fact]
    public void SewersLevelHasItsMusicColourCounterAndPearlAndTheSpawnPointFadesOnceLeft()
    {
        using Session session = Start();
        // Open(13, ...) passes position (13 - 1) % 12 + 1 = 1 and page (13 - 1) / 12 = 1, which is
        // the first level of the second page. The three jumps are 0.3 s apart, and the counter is
        // expected to reach -1.
        string output = session.Play(Open(13, "leave SpawnPoint", "press Jump", "wait 0.3", "press Jump", "wait 0.3", "press Jump", "show"));

        Assert.Contains("Sewers01(Clone) | Level", output);
        Assert.Contains("audio MusicSewers playing", Session.Shown(output, "MusicPlayer"));
        Assert.Contains("camera RGBA(0.2, 0.3, 0.1, 1)", Session.Shown(output, "MainCamera"));
        Assert.Contains("vcam priority 15 follows Fly(Clone)", output);
        Assert.Contains("text \"-1\"", Session.Shown(output, "JumpsLeft"));
        Assert.Contains("animator HidePearl", Session.Shown(output, "Pearl"));
        Assert.Contains("sprite SewersUnfinished", Session.Shown(output, "LevelState"));
        // The alpha may be 0 or any fraction below 1, so the spawn point can still be partway
        // through its fade. Its collider must already be off.
        Assert.Matches(@"RGBA\(1, 1, 1, 0(\.\d+)?\) \| AlphaChanger \| collider \(off\)", Session.Shown(output, "SpawnPoint"));
    }

    [Fact]
    public void HeldJumpEarnsPogoJumperANewGhostFadesTheOldAndAFastWallHitSounds()
    {
        using Session session = Start();
        // Jump is held for 1.3 s before release. Ghost is then pressed twice, and the spawner is
        // shown before and after a 0.6 s wait. Floor hits at speeds 3 and 5 come next, then a
        // horizontal axis of 1.
        string output = session.Play(Open(1, "hold Jump", "wait 1.3", "release Jump", "press Ghost", "press Ghost", "show PlayerSpawner",
            "wait 0.6", "show PlayerSpawner", "hit Floor 3", "show SFXPlayer", "hit Floor 5", "axis Horizontal 1", "wait 0.1", "show"));

        Assert.Equal(1, Count(output, "achievement: PogoJumper"));
        Assert.Contains("text \"-2\"", Session.Shown(output, "JumpsLeft"));
        // The trailing space keeps longer sprite names that begin with FlyGhost out of the count.
        // Two ghosts are expected right after the second press, and one after the 0.6 s wait.
        Assert.Equal(2, Count(After(output, "press Ghost", "wait 0.6"), "sprite FlyGhost "));
        Assert.Equal(1, Count(After(output, "wait 0.6", "hit Floor 3"), "sprite FlyGhost "));
        // The hit at speed 3 must leave the SFX player without HitWall, while the later hit at 5
        // must make HitWall its last sound.
        Assert.DoesNotContain("HitWall", Session.Shown(After(output, "hit Floor 3", "hit Floor 5"), "SFXPlayer"));
        Assert.Contains("last HitWall (", Session.Shown(output, "SFXPlayer"));
        Assert.Matches(@"spin -\d", Session.Shown(output, "Fly(Clone)"));
    }

    [Fact]
    public void TenSecondsInTheAirOfTheZeroGravityLevelEarnBornToFly()
    {
        using Session session = Start();
        // The waits add up to 10 s, split at the show. If the achievement is missing, IndexOf
        // gives -1, which is not greater than shown, so the test also fails when BornToFly never
        // comes.
        string output = session.Play(Open(11, "wait 8.5", "show", "wait 1.5"));

        int shown = output.IndexOf("> show\n");

        Assert.Contains("scale 0.85", output);
        Assert.True(output.IndexOf("achievement: BornToFly") > shown, "BornToFly after about ten seconds, not before");
    }

    [Fact]
    public void RestartRespawnsThePlayerAndBringsBackCounterPearlKeysAndLock()
    {
        using Session session = Start();
        string output = session.Play(Open(3, "enter Key", "hold Jump", "wait 0.9", "release Jump", "show LaserAlarm", "show UI",
            "press Restart", "wait 0.5", "show LaserAlarm", "show UI"));
        // Only the part between taking the key and restarting is checked for the state before the
        // restart.
        string before = After(output, "enter Key", "press Restart");

        Assert.Contains("collider (off)", Session.Shown(before, "Laser"));
        Assert.Contains("sprite Key RGBA(1, 1, 1, 0)", Session.Shown(before, "RelatedKey"));
        Assert.Contains("text \"-1\"", Session.Shown(before, "JumpsLeft"));
        Assert.Contains("animator HidePearl", Session.Shown(before, "Pearl"));
        // Takes the text after the restart, which must include the orange death particles of the
        // respawn.
        Assert.Contains("DeathParticlesOrange(Clone)", After(output, "press Restart"));
        // These read the whole transcript and expect the laser, key, counter and pearl back as
        // they were before the key was taken.
        Assert.Contains("sprite Laser RGBA(1, 1, 1, 1) | AlphaChanger | LockedZone", Session.Shown(output, "Laser"));
        Assert.Contains("collider | sprite Laser", Session.Shown(output, "Laser"));
        Assert.Contains("sprite Key RGBA(1, 1, 1, 1)", Session.Shown(output, "RelatedKey"));
        Assert.Contains("text \"3\"", Session.Shown(output, "JumpsLeft"));
        Assert.Contains("animator HidePearl,ShowPearl", Session.Shown(output, "Pearl"));
    }

    [Fact]
    public void ImmortalPlayerSurvivesTheSpikeButNotThePitOrTheThirdOptionAndDeathsShakeOnlyWithScreenshakeOn()
    {
        using Session session = Start(",\"immortality\":true");
        string output = session.Play(Open(2, "enter Spike", "wait 0.1", "show PlayerSpawner", "show Cameras", "enter Pit", "wait 0.1",
            "show Cameras", "press Jump", "enter OutOfBounds", "wait 0.1", "show PlayerSpawner"));
        string spike = After(output, "enter Spike", "enter Pit");

        Assert.DoesNotContain("DeathParticles", spike);
        Assert.DoesNotContain(" shake ", spike);
        Assert.Contains(" shake ", Session.Shown(After(output, "enter Pit", "press Jump"), "Camera0"));
        Assert.DoesNotContain("achievement:", spike);
        // Checks the exact three lines in order: PitLover, the stats line, then SushiRoll.
        Assert.Contains("Player unlocked a new achievement: PitLover\nSteam stats stored, achievements set: bf_achievement_14\nPlayer unlocked a new achievement: SushiRoll", output);
        Assert.Contains("achievement: Lawbreaker", After(output, "enter OutOfBounds"));
        // After takes the last "wait 0.1", so both particle colours must appear after the
        // out-of-bounds death.
        Assert.Contains("DeathParticlesBlue(Clone)", After(output, "wait 0.1"));
        Assert.Contains("DeathParticlesOrange(Clone)", After(output, "wait 0.1"));

        using Session still = Start(",\"screenshakeEnabled\":false");
        string calm = still.Play(Open(2, "enter Spike", "wait 0.1", "show Cameras"));
        Assert.Contains("achievement: SushiRoll", calm);
        Assert.DoesNotContain(" shake ", calm);
    }

    [Fact]
    public void ExitWithinTheJumpsShowsTheToiletFishEarnsLavaKingSavesAPerfectAndGoesOnOnceEvenWithNextPressed()
    {
        using Session session = Start();
        // Next is pressed after the exit, and the test waits 2 s.
        string output = session.Play(Open(2, "press Jump", "wait 0.3", "enter Exit", "show Exit", "show SFXPlayer", "press Next", "wait 2", "show LaserAlarm"));

        string exit = After(output, "enter Exit", "press Next");

        Assert.Contains("sprite ToiletFly RGBA(1, 1, 1, 1)", Session.Shown(exit, "ToiletFish"));
        Assert.DoesNotContain("(off)", Session.Shown(exit, "ToiletFish"));
        Assert.Contains("particles played 1", Session.Shown(exit, "WinPearls"));
        Assert.Contains("last LevelPearl", Session.Shown(exit, "SFXPlayer"));
        Assert.Contains("achievement: LavaKing", output);
        Assert.Contains("LaserAlarm(Clone) | Level", output);
        // The following level must load, and the one after it must never load, so the level
        // advances only once.
        Assert.DoesNotContain("TrialOfCunning(Clone)", output);
        // Property order and spacing are matched exactly, so a different key order in the save
        // fails this test.
        Assert.Contains("{\"levelState\":2,\"secretState\":0,\"levelID\":\"FloorIsLava\"}", session.Save);
        Assert.Contains("\"toiletFlushes\":1", session.Save);
    }

    [Fact]
    public void PreviousAndNextCrossTheCollectionEndAndEscapeOpensTheSelectionOnTheCurrentCollection()
    {
        using Session session = Start();
        // Previous from the first level of the second page must reach AquariumBoss, and Next must
        // come back to Sewers01.
        string output = session.Play(Open(13, "press Previous", "wait 1.5", "show AquariumBoss", "press Next", "wait 1.5",
            "show Sewers01", "press Escape", "wait 1.5", "show LevelSelection", "show Transition"));

        Assert.Contains("AquariumBoss(Clone) | Level", output);
        Assert.Contains("Sewers01(Clone) | Level", After(output, "press Next"));
        Assert.Contains("animator Open", Session.Shown(output, "LevelSelection"));
        Assert.Contains("text \"The Depths\"", Session.Shown(output, "PageName"));
        // The transition animator is expected to list each trigger in the order it fired.
        Assert.Contains("animator Next,Uncover,Previous,Uncover,Next,Uncover,Previous,Uncover", Session.Shown(output, "Transition"));
    }

    [Fact]
    public void SecretPortalLeadsToTheGhostWatererWhoseShotsAtBothTargetsFinishTheSecret()
    {
        using Session session = Start("", ",\"levelDatas\":[{\"levelID\":\"Sewers01\",\"secretState\":1},{\"levelID\":\"Hell01\",\"secretState\":1}]");
        // Open(12, ...) passes position 12 on page 0. The same two targets are then each hit at
        // speed 5 by a WaterProjectile.
        string output = session.Play(Open(12, "enter SecretPortal", "wait 2", "enter SecretRoom", "press Jump", "show",
            "hit Target1 5 WaterProjectile", "wait 0.4", "press Jump", "hit Target2 5 WaterProjectile", "show Flash", "wait 2", "show AquariumBoss"));

        Assert.Contains("Player touched a Secret Portal!", output);
        Assert.Contains("audio MusicSecret playing", Session.Shown(output, "MusicPlayer"));
        Assert.Contains("text \"Willy\"", Session.Shown(output, "SkinName"));
        Assert.Contains("sprite flyGhostEmpty", Session.Shown(output, "SecretGhostWaterer"));
        Assert.Contains("WaterProjectile(Clone) at (0, -0.5) | collider | velocity (0, -20)", output);
        Assert.Contains("vcam priority 20 follows none\n", output);
        Assert.Contains("sprite SecretFound", Session.Shown(After(output, "enter SecretRoom", "hit Target1 5 WaterProjectile"), "LevelState"));
        Assert.Contains("achievement: Sharpshooter", output);
        Assert.Contains("animator Flash", Session.Shown(output, "Flash"));
        Assert.Contains("AquariumBoss(Clone) | Level", After(output, "wait 2"));
        // The secret's completion must be saved against AquariumBoss with secretState 2.
        Assert.Contains("{\"levelState\":0,\"secretState\":2,\"levelID\":\"AquariumBoss\"}", session.Save);
    }

    [Fact]
    public void WaterRefillsAndDimsUntilLeftGravityFlipsAndThePadRelaunchesAComet()
    {
        using Session session = Start();
        // The water must refill and dim the fly only while it is inside. The gravity zone follows.
        // Next then opens the following level, where the pad is triggered.
        string output = session.Play(Open(5, "press Jump", "enter Water", "show UpsideDown", "leave Water", "wait 0.5", "enter Gravity",
            "wait 0.1", "show", "press Next", "wait 1.5", "enter PadDetector", "enter PadZone", "wait 1.1", "show LaunchPad"));
        // The two slices separate the water effects from the gravity effects, so each set of
        // assertions sees only its own phase.
        string water = After(output, "enter Water", "leave Water");
        string gravity = After(output, "enter Gravity", "press Next");

        Assert.Contains("sprite FlyFull", Session.Shown(water, "Fly(Clone)"));
        Assert.Matches(@"sprite Water RGBA\(1, 1, 1, 0\.\d+\)", Session.Shown(water, "Water"));
        Assert.Contains("sprite Water RGBA(1, 1, 1, 1)", Session.Shown(gravity, "Water"));
        Assert.Contains("scale 0.85", gravity);
        // The exact velocity after the gravity flip is compared as printed.
        Assert.Contains("velocity (0, 12.15)", Session.Shown(gravity, "Fly(Clone)"));
        Assert.Contains("achievement: Comet", output);
        Assert.Contains("velocity (0, 75)", Session.Shown(output, "Fly(Clone)"));
        Assert.Contains("animator Launch,Launch,Launch", Session.Shown(output, "JumpPad"));
    }

    [Fact]
    public void CollectablesBasketDemoWallAndSipsEachFinishTheirLevel()
    {
        using Session session = Start();
        // This one command list plays four levels in a row, starting at level 7. It uses coins,
        // then the basket with its reset and open zones, then the demo wall hit at speeds 3 and 5,
        // then the sips.
        string output = session.Play(Open(7, "enter Coin1", "enter Coin2", "enter Coin3", "wait 1.5",
            "enter Basket", "enter ResetZone", "show Basket", "enter OpenZone", "enter Basket", "enter OpenZone", "enter Basket",
            "enter OpenZone", "enter Basket", "wait 1.5", "show SFXPlayer", "press Restart", "show SFXPlayer", "hit DemoWall1 3", "show DemoWall1", "hit DemoWall1 5", "show DemoWall1", "enter Exit",
            "wait 1.5", "enter Sip1", "hit SipCount 1", "show SipCount", "enter Sip2", "enter Sip3", "enter Sip1", "hit SipCount 1"));

        // Four finishes are expected, one for each level named in the loop below.
        Assert.Equal(4, Count(output, "Level Finished"));
        Assert.Contains("text \"0\"", Session.Shown(After(output, "enter ResetZone"), "Score"));
        Assert.Contains("achievement: SportsEnthusiast", output);
        MatchCollection sounds = Regex.Matches(After(output, "enter Basket", "hit DemoWall1 3"), @"last (\w+) \((\d+)\)");
        // Each match captures a sound name and its bracketed number. The second sound must be
        // Death with the first one's number plus one. For example, if the first match is "last
        // Score (7)", the second must read "last Death (8)".
        Assert.Equal($"Death {int.Parse(sounds[0].Groups[2].Value) + 1}", sounds[1].Groups[1].Value + " " + sounds[1].Groups[2].Value);
        // After the hit at speed 3 the wall must still stand with its collider on. The later hit
        // at 5 must switch the collider and renderer off.
        Assert.Contains("DemoWall1 at (3, 1) | collider | TilemapRenderer |", After(output, "hit DemoWall1 3"));
        Assert.Contains("collider (off) | TilemapRenderer (off)", Session.Shown(output, "DemoWall1"));
        Assert.Contains("achievement: Demolisher", output);
        Assert.Contains("text \"0/3\"", Session.Shown(output, "SipDisplay"));
        foreach (string id in new[] { "Treasures", "Fishball", "Demolition", "OneSipAtATime" })
        {
            Assert.Contains("{\"levelState\":2,\"secretState\":0,\"levelID\":\"" + id + "\"}", session.Save);
        }
    }

    [Fact]
    public void SavedStatsUnlockTheirAchievementsOnceEvenAfterAReturnToTheMenu()
    {
        // Builds fifteen finished levels, Old1 to Old15. The doubled braces are literal braces in
        // the interpolated string. i = 9 gives {"levelID":"Old9","levelState":2,"secretState":2},
        // and i = 10 gives secretState 0.
        string levels = string.Join(",", Enumerable.Range(1, 15).Select(i => $"{{\"levelID\":\"Old{i}\",\"levelState\":2,\"secretState\":{(i <= 9 ? 2 : 0)}}}"));
        using Session session = Start("", ",\"levelDatas\":[" + levels + "],\"achievementData\":{\"toiletFlushes\":35}");
        string output = session.Play(Open(1, "press Escape", "wait 1.5", "show LevelSelection"));

        // Each unlock must be printed exactly once, even though Escape returns to the menu
        // afterwards.
        foreach (string name in new[] { "Strategist", "Explorer", "SewerDweller", "AquariumOwner" })
        {
            Assert.Equal(1, Count(output, "Player unlocked a new achievement: " + name));
        }
        Assert.Contains("achievements set: bf_achievement_2, bf_achievement_0, bf_achievement_3, bf_achievement_1", output);
        Assert.Contains("animator Open", Session.Shown(output, "LevelSelection"));
    }

    [Fact]
    public void FirstLevelDressingEachDoesItsThingAndUKeyHidesTheUI()
    {
        using Session session = Start("", ",\"levelDatas\":[{\"levelID\":\"BelieveInYourself\",\"levelState\":2}]");
        string output = session.Play(Open(1, "show", "key U", "press Jump", "show", "wait 1", "show Particles"));

        Assert.Contains("Ignore these Warnings", output);
        Assert.Contains("animator Stretch Big", Session.Shown(output, "Bubble"));
        Assert.Contains("sprite Backdrop RGBA(0.8, 0.9, 1, 1)", Session.Shown(output, "Backdrop"));
        Assert.Contains(" rotated ", Session.Shown(output, "Propeller"));
        Assert.Contains(" rotated 15 ", Session.Shown(output, "Sign"));
        Assert.Contains("audio Waterfall playing volume 0.36", Session.Shown(output, "Waterfall"));
        Assert.Contains("audio Radio playing volume 0.2", Session.Shown(output, "Radio"));
        Assert.Contains("animator Horizontal", Session.Shown(output, "Current"));
        Assert.Contains("particles played 1 | sprite TutorialEmpty RGBA(1, 1, 1, 1) | animator Jump", Session.Shown(output, "TutorialFish"));
        Assert.Contains("sprite AquariumPerfect", Session.Shown(output, "LevelState"));
        Assert.Contains("trail RGBA(1, 0.5, 0, 1)", Session.Shown(output, "Trail"));
        // Remove cuts the transcript at the wait, so this checks the particle colours before it.
        // The next assertion expects the other colours later on.
        Assert.Contains("particles colour RGBA(1, 0.4, 0, 1)-RGBA(1, 0.6, 0, 1)", Session.Shown(output.Remove(output.IndexOf("> wait 1\n")), "Particles"));
        Assert.Contains("particles colour RGBA(0, 0.5, 1, 1)-RGBA(0, 0.8, 1, 1)", Session.Shown(output, "Particles"));
        // After U is pressed, the jump counter must not be printed again.
        Assert.DoesNotContain("JumpsLeft", After(output, "key U"));
    }
}
