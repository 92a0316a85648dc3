// Runs the game as a user does: the host program in its own process with a data folder of the
// test's, fed typed commands; returns everything it printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class HostRun
{
    public static string NewDataFolder()
    {
        string d = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }

    public static string Run(string dataFolder, params string[] commands)
    {
        var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        psi.Environment["GAME_DATA_DIR"] = dataFolder;
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        foreach (string c in commands) p.StandardInput.WriteLine(c);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        Assert.True(p.WaitForExit(120000), "the game did not end");
        return output + err.Result;
    }

    /// <summary>Each screen dump of the output.</summary>
    public static string[] Screens(string output) =>
        System.Text.RegularExpressions.Regex.Split(output, "(?=scene: )").Where(s => s.StartsWith("scene: ")).ToArray();

    /// <summary>The text of a label in the last screen dump of the output.</summary>
    public static string Label(string output, string name)
    {
        string screen = output.Substring(output.LastIndexOf("scene: ", StringComparison.Ordinal));
        foreach (string line in screen.Split('\n'))
            if (line.StartsWith("  " + name + ": ")) return line.Substring(name.Length + 4).TrimEnd('\r');
        return null;
    }
}
