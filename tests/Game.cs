using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// Plays the game through its start, the example, in a fresh process: the scripts keep static state,
// and each run gets its own working directory, so its own PlayerPrefs file, unless one is given.
static class Game
{
    // Steers the ball from x 0 clear of the cubes, to where items and coins come (x about 10.4).
    public const string Park = "hold LeftArrow 2.7";

    public static string Play(params string[] commands)
    {
        return PlayIn(NewDirectory(), commands);
    }

    public static string PlayIn(string directory, params string[] commands)
    {
        using var process = Start(directory);
        var output = process.StandardOutput.ReadToEndAsync();
        foreach (var command in commands)
            process.StandardInput.WriteLine(command);
        process.StandardInput.Close();
        process.WaitForExit();
        return output.Result;
    }

    static Process Start(string directory)
    {
        return Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = directory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        });
    }

    // A game played a command at a time, for a test that picks its next command from the screen.
    public sealed class Session : IDisposable
    {
        readonly Process process = Start(NewDirectory());

        // The lines that the command printed, its status line last.
        public string[] Send(string command)
        {
            process.StandardInput.WriteLine(command);
            var lines = new List<string>();
            do lines.Add(process.StandardOutput.ReadLine());
            while (!lines[^1].StartsWith("t="));
            return lines.ToArray();
        }

        public void Dispose()
        {
            process.StandardInput.Close();
            process.WaitForExit();
            process.Dispose();
        }
    }

    public static string NewDirectory()
    {
        var directory = Path.Combine(Path.GetTempPath(), "tunnel-runner-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(directory);
        return directory;
    }

    public static string[] Repeat(string command, int times)
    {
        return Enumerable.Repeat(command, times).ToArray();
    }

    public static string[] Lines(string output)
    {
        return output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
    }

    // The status lines, one after each command.
    public static string[] Statuses(string output)
    {
        return Lines(output).Where(l => l.StartsWith("t=")).ToArray();
    }

    public static string Field(string status, string name)
    {
        return Regex.Match(status, "(?:^| )" + name + "=(\"[^\"]*\"|\\S+)").Groups[1].Value.Trim('"');
    }

    public static double Number(string status, string name)
    {
        return double.Parse(Regex.Match(Field(status, name), "^-?[0-9.]+").Value);
    }

    // The status printed right after the first line that matches.
    public static string StatusAfter(string output, Func<string, bool> match)
    {
        return Lines(output).SkipWhile(l => !match(l)).Skip(1).First(l => l.StartsWith("t="));
    }
}
