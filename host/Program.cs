/*
 * Reads commands a line at a time from a script file or standard input, trims each, skips blank
 * lines and # comments, echoes it with "> " and passes it to Run. Run maps the first word to one
 * GameHost call. An ArgumentException or FormatException prints "? " with its message and the
 * session goes on. The session ends on quit, at end of input or once a quit is requested.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project host [-- script.txt]` boots the game and reads one command a line
/// from the script, else from standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // The first argument, if any, is the script's path.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        GameHost.Boot();

        string line;
        // The quit flag is checked before each read, so a quit raised during a command stops
        // before the next line is read.
        while (!EngineHost.quitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                if (!Run(line))
                {
                    break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        // The exit code is always 0.
        return 0;
    }

    // Carries out one command; false ends the session.
    private static bool Run(string line)
    {
        // The line splits into a command and the rest: for `click "ClickGame/x"` the rest is
        // ClickGame/x, because quotes are trimmed from both ends.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim().Trim('"') : string.Empty;
        switch (words[0])
        {
            case "wait":
                GameHost.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "frames":
                GameHost.Frames(int.Parse(rest));
                break;
            case "tap":
                // A bare `tap` taps once.
                GameHost.Tap(rest.Length > 0 ? int.Parse(rest) : 1);
                break;
            case "hold":
                GameHost.Hold(int.Parse(rest));
                break;
            case "autoclick":
                // Only the exact lowercase words are accepted.
                if (rest != "on" && rest != "off")
                {
                    throw new ArgumentException("`autoclick` takes on or off");
                }
                GameHost.AutoClick(rest == "on");
                break;
            case "click":
                GameHost.Click(rest);
                break;
            case "toggle":
                GameHost.Toggle(rest);
                break;
            case "key":
                if (rest != "escape")
                {
                    throw new ArgumentException("Only `key escape` is known");
                }
                GameHost.KeyEscape();
                break;
            case "pause":
                GameHost.Pause(true);
                break;
            case "resume":
                GameHost.Pause(false);
                break;
            case "option":
                GameHost.Option(rest);
                break;
            case "show":
                Console.Write(GameHost.Show(rest));
                break;
            case "state":
                Console.Write(GameHost.State());
                break;
            case "quit":
                // Returning false ends the read loop at once, without waiting for the quit flag to
                // be checked.
                EngineHost.Quit();
                return false;
            default:
                throw new ArgumentException("Unknown command: " + words[0]);
        }
        return true;
    }
}
