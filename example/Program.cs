// The example host: does the host's part for the game's scripts. It loads a scene (the first in
// the build list, or the one named or numbered on the command line), then reads commands from
// standard input, one a line, and prints the screen after each:
//   click X Y        a tap at screen pixel X from the left, Y from the top; one frame runs with it
//   key escape       Escape (the Android back key) held for one frame
//   wait S           S seconds of game time pass
//   load NAME|INDEX  the host loads that scene
//   quit
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

static class Program
{
    static bool loaded;

    static void Main(string[] args)
    {
        Scenes.Use();
        Engine.Output = line =>
        {
            Console.WriteLine(line);
            loaded |= line.StartsWith("scene loaded");
        };
        Engine.PrefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.Create), "memory-cards", "PlayerPrefs.txt");
        Load(args.Length > 0 ? args[0] : "0");
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") return;
            loaded = false;
            if (words[0] == "click" && words.Length == 3)
            {
                Engine.Tap(Number(words[1]), Number(words[2]));
                Engine.Frame();
            }
            else if (words[0] == "key" && words.Length == 2 && words[1] == "escape")
            {
                Engine.Press(KeyCode.Escape);
                Engine.Frame();
            }
            else if (words[0] == "wait" && words.Length == 2) Engine.Run(Number(words[1]));
            else if (words[0] == "load" && words.Length == 2) Load(words[1]);
            else
            {
                Console.WriteLine("commands: click X Y, key escape, wait S, load NAME|INDEX, quit");
                continue;
            }
            // A scene that a script loaded gets its first frame, so its scripts start and draw.
            if (loaded && words[0] != "load") Engine.Frame();
            PrintScreen();
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    // The host's own load; one frame then runs, so the scene's scripts start.
    static void Load(string level)
    {
        int index;
        var name = int.TryParse(level, out index) && index >= 0 && index < Scenes.BuildList.Length ? Scenes.BuildList[index] : level;
        if (!Scenes.BuildList.Contains(name))
        {
            Console.WriteLine("no scene " + level + " in the build list");
            return;
        }
        Engine.Load(name);
        Engine.Frame();
    }

    static void PrintScreen()
    {
        Console.WriteLine("== " + Engine.LoadedLevelName + " (" + Engine.LoadedLevel + "), time " +
            Engine.Time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        foreach (var button in Engine.Buttons) Console.WriteLine("button \"" + button.Label + "\" at " + button.Rect);
        foreach (var card in Scenes.Cards())
            Console.WriteLine("card " + card.Face + " at " + Math.Round(card.X) + " " + Math.Round(card.Y));
        foreach (var go in Engine.Objects.Where(o => o.active))
        {
            var text = go.GetComponent<GUIText>();
            if (text != null && text.text != null) Console.WriteLine("text " + go.name + ": " + text.text);
            if (go.name == "winGUI" || go.name == "loseGUI") Console.WriteLine(go.name + " shown");
        }
    }
}
