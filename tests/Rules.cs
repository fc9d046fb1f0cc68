using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Typed command lists, saves and readings of the shown screen that the tests share.
/// </summary>
public static class Rules
{
    public static readonly string[] AquariumIDs =
    {
        "BelieveInYourself", "FloorIsLava", "LaserAlarm", "TrialOfCunning", "UpsideDown", "LaunchPad",
        "Treasures", "Fishball", "Demolition", "OneSipAtATime", "ZeroGravity", "AquariumBoss"
    };

    /// <summary>
    /// Strings and string arrays flattened into one command list.
    /// </summary>
    public static string[] Cmd(params object[] parts)
    {
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }

    /// <summary>
    /// Menu moves: the stick held then let go, once a move.
    /// </summary>
    public static string[] Step(string axis, int value, int times)
    {
        return Enumerable.Range(0, times).SelectMany(_ => new[] { $"axis {axis} {value}", $"axis {axis} 0" }).ToArray();
    }

    public static string[] Repeat(int times, params string[] commands)
    {
        return Enumerable.Range(0, times).SelectMany(_ => commands).ToArray();
    }

    /// <summary>
    /// From the main page: level selection, the nav button's right to the page, down onto level 1,
    /// right to the level, pressed, and the transition waited out.
    /// </summary>
    public static string[] ToLevel(int level, int page = 0)
    {
        return Cmd("press Submit", "wait 0.1", Step("Horizontal", 1, page), Step("Vertical", -1, 1),
            Step("Horizontal", 1, level - 1), "press Submit", "wait 1.5");
    }

    public static string[] Jumps(int times)
    {
        return Repeat(times, "press Jump", "wait 0.3");
    }

    /// <summary>
    /// A save past the first launch (the main page opens) with these level records.
    /// </summary>
    public static string SaveWith(string levels = "", string settings = "", int flushes = 0)
    {
        return $"{{\"levelDatas\":[{levels}],\"settings\":{{\"firstLaunch\":false{settings}}},\"achievementData\":{{\"toiletFlushes\":{flushes}}}}}";
    }

    public static string Records(IEnumerable<string> ids, int levelState, int secretState = 0)
    {
        return string.Join(",", ids.Select(id => $"{{\"levelState\":{levelState},\"secretState\":{secretState},\"levelID\":\"{id}\"}}"));
    }

    public static string Records(string prefix, int count, int levelState, int secretState = 0)
    {
        return Records(Enumerable.Range(0, count).Select(i => prefix + i), levelState, secretState);
    }

    /// <summary>
    /// The output of each show, in order (with what the commands after it printed).
    /// </summary>
    public static string[] Shows(string output)
    {
        return output.Split("> show").Skip(1).ToArray();
    }

    /// <summary>
    /// The button whose "Selected" marker the shown text holds.
    /// </summary>
    public static string SelectedButton(string shown)
    {
        string[] lines = shown.Split('\n');
        int i = Array.FindLastIndex(lines, l => l.TrimStart().StartsWith("Selected"));
        int indent = Indent(lines[i]);
        while (Indent(lines[--i]) >= indent)
        {
        }
        return lines[i].Trim().Split(' ')[0];
    }

    private static int Indent(string line) => line.Length - line.TrimStart().Length;
}
