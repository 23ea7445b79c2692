// The start of the game: loads the first scene and runs the frame loop on typed commands, one a
// line, until quit or the end of the input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed, with a frame after, for an unknown command and for a known one whose when guard
    /// fails.
    /// </summary>
    const string Help = "commands: click PATH, key NAME, wait SECONDS, show [PATH], pause, resume, quit";

    public static void Main()
    {
        Host.Echo = true;
        Scenes.Register();
        Host.Start(Scenes.First);
        string line;
        // Stops at a quit or at the end of the input, where ReadLine gives null.
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # run no command and no frame.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Run(line);
        }
        // Input ended without quit: quit the same way the quit command does, Application.Quit then
        // one frame.
        if (!Host.HasQuit)
        {
            Application.Quit();
            Host.Frame();
        }
    }

    static void Run(string line)
    {
        // Two parts at most: the command word and the rest of the line, kept whole even if it
        // holds spaces.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            case "click" when argument != null:
                string refused = Host.Click(argument);
                if (refused != null) Console.WriteLine("refused: " + refused);
                Host.Frame();
                break;
            case "key" when Enum.TryParse(argument, true, out KeyCode key):
                Host.Key(key);
                Host.Frame();
                break;
            // Invariant culture, so 0.5 parses alike on any locale; unlike the others, wait gets
            // no Host.Frame after it.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Host.Wait(seconds);
                break;
            case "show":
                // A path that finds nothing is reported, yet Show still runs; without a path it
                // gets null.
                if (argument != null && Host.Find(argument) == null) Console.WriteLine("no object at " + argument);
                foreach (string shown in Host.Show(argument)) Console.WriteLine(shown);
                Host.Frame();
                break;
            case "pause":
                Host.Focus(false);
                Host.Frame();
                break;
            case "resume":
                Host.Focus(true);
                Host.Frame();
                break;
            case "quit":
                Application.Quit();
                Host.Frame();
                break;
            default:
                Console.WriteLine(Help);
                Host.Frame();
                break;
        }
    }
}
