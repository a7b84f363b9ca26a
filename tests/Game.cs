using System;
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
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
        start.ArgumentList.Add("--prefs");
        start.ArgumentList.Add(prefs);
        start.ArgumentList.Add("--device");
        start.ArgumentList.Add(device);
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
    /// What was printed after the last time the command was typed.
    /// </summary>
    public static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal));
    }
}
