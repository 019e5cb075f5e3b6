using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Starts the example program, as the README does, in a working folder of its own, and types commands on its input.
/// </summary>
class Game
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public const string ToGamePlay = "send Menu ShowLevelSelection\nsend Menu OnClickNext\nwait 4.1";

    /// <summary>Everything the program printed for one start, fed the given lines.</summary>
    public string Start(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using Process program = Process.Start(start);
        program.StandardInput.Write(string.Join("\n", commands) + "\n");
        program.StandardInput.Close();
        string output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        return output;
    }

    /// <summary>What each show printed of the named object, in order.</summary>
    public static string[] Shown(string output, string name) =>
        output.Split('\n').Where(l => l.TrimStart().StartsWith(name + " ")).ToArray();

    /// <summary>Whether the given show printed the named object active.</summary>
    public static bool Active(string output, string name, int show = 0) => !Shown(output, name)[show].Contains("[inactive]");
}
