using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// Runs the built host as its own process (the game keeps its state in static fields), with its own
/// prefs file, feeds it commands and gives back what it printed.
/// </summary>
public class Game
{
    public readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    public string Run(params string[] commands)
    {
        return RunOn("Android phone", commands);
    }

    public string RunOn(string device, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet");
        foreach (string argument in new[] { Path.Combine(AppContext.BaseDirectory, "host.dll"), "--prefs", prefs, "--device", device })
            start.ArgumentList.Add(argument);
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.StandardOutputEncoding = Encoding.UTF8;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// What each `screen` command printed, in order.
    /// </summary>
    public static List<string> Screens(string output)
    {
        List<string> screens = new List<string>();
        foreach (string step in output.Split("\n> "))
            if (step.StartsWith("screen\n")) screens.Add(step);
        return screens;
    }

    /// <summary>
    /// What was printed after the last time the command was typed.
    /// </summary>
    public static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal));
    }

    /// <summary>
    /// From launch through the title and the series screen into a stage by its code (1001.. for the
    /// first pack).
    /// </summary>
    public static string Stage(int code)
    {
        return "wait 1\ntap INPUT_BUTTON_START\nwait 1\nclick Stage" + code + " " + code + "\nwait 1";
    }

    /// <summary>
    /// Taps the stage's first pieces in order (its word, as the config server stand-in spells it),
    /// or with the first two swapped, then YES and YES1, and waits for the verdict.
    /// </summary>
    public static string Answer(int letters, bool right)
    {
        StringBuilder taps = new StringBuilder();
        for (int i = 0; i < letters; i++)
            taps.Append("tap INPUT_BUTTON_INPUT_WORD" + (right || i > 1 ? i : 1 - i) + "\n");
        return taps + "tap INPUT_BUTTON_YES\ntap INPUT_BUTTON_YES1\nwait 1";
    }
}
