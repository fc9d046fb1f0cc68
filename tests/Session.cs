using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Starts the game as a player does, with a save folder of its own, feeds it typed commands and
/// hands back what it printed.
/// </summary>
public sealed class Session : IDisposable
{
    private readonly string dataHome = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public string SavePath => Path.Combine(dataHome, "DefaultCompany", "Game", "Data.json");

    public string Save => File.ReadAllText(SavePath);

    public void WriteSave(string json)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
        File.WriteAllText(SavePath, json);
    }

    /// <summary>
    /// One launch of the game: the commands, one a line, then the end of input.
    /// </summary>
    public string Play(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.Environment["XDG_DATA_HOME"] = dataHome;
        using Process process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>
    /// The line the last show printed for an object, without its indent.
    /// </summary>
    public static string Shown(string output, string name)
    {
        return output.Split('\n').Reverse().Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(name + " ") || l.StartsWith(name + "(Clone)") || l == name) ?? "";
    }

    public void Dispose()
    {
        if (Directory.Exists(dataHome))
        {
            Directory.Delete(dataHome, true);
        }
    }
}
