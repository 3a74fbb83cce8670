using System;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity's player. It registers the game's scenes, loads "Menu" and
/// runs frames on commands read a line at a time from standard input:
///   frames N | press KEY | release KEY | click NAME | swipe DIR | lift | show | quit
/// "--platform NAME" sets Application.platform (a RuntimePlatform name; a desktop player by default).
/// Progress is kept in the PlayerPrefs file (PLAYERPREFS_FILE, playerprefs.txt by default).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host.Reset();
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--platform")
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true);
        }
        Scenes.Register();
        Host.LoadLevel("Menu");
        // The first frame starts the run's game mode, whose scene is the menu: it loads once more.
        Host.Frames(2);

        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            string argument = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                Run(words[0], argument);
            }
            catch (ArgumentException)
            {
                Console.WriteLine("unknown key " + argument);
            }
            catch (FormatException)
            {
                Console.WriteLine("frames takes a number");
            }
        }
        Host.Shutdown();
        return 0;
    }

    static void Run(string command, string argument)
    {
        switch (command)
        {
            case "frames":
                Host.Frames(int.Parse(argument));
                break;
            case "press":
                Host.SetKey(ParseKey(argument), true);
                break;
            case "release":
                Host.SetKey(ParseKey(argument), false);
                break;
            case "click":
                if (!Player.Click(argument))
                    Console.WriteLine("nothing named " + argument + " on screen");
                break;
            case "swipe":
                if (!Player.Swipe(argument))
                    Console.WriteLine("swipe takes left, right, up or down, with a player on screen");
                break;
            case "lift":
                Player.Lift();
                break;
            case "show":
                Console.Write(Player.Show());
                break;
            case "quit":
                Host.quitRequested = true;
                break;
            default:
                Console.WriteLine("commands: frames N, press KEY, release KEY, click NAME, swipe DIR, lift, show, quit");
                break;
        }
    }

    static KeyCode ParseKey(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }
}
