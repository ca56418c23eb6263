using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install: the example's build list and scenes, nothing saved, and the
// player's taps, keys and waits fed to the engine.
public abstract class Play
{
    protected readonly List<string> Events = new List<string>();

    protected Play()
    {
        Engine.Reset();
        Scenes.Use();
        Engine.Output = Events.Add;
        LevelData._maxLevels = PlayerPrefs.GetInt("MaxLevels");
        LevelData._unLockLevels = PlayerPrefs.GetInt("UnLockedLevels");
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    protected static void Tap(float x, float y)
    {
        Engine.Tap(x, y);
        Engine.Frame();
    }

    protected static void Tap(Scenes.Card card) { Tap(card.X, card.Y); }

    protected static void TapButton(string label)
    {
        var button = Engine.Buttons.Single(b => b.Label == label);
        Tap(button.Rect.x + 1, button.Rect.y + 1);
    }

    protected static void Escape()
    {
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
    }

    protected static string[] Labels() { return Engine.Buttons.Select(b => b.Label).ToArray(); }

    protected static GameObject Find(string name) { return Engine.Objects.Single(o => o.name == name); }

    protected static bool Shown(string name) { return Engine.Objects.Any(o => o.name == name && o.active); }

    protected static T Script<T>() where T : Component { return Find("GameController").GetComponent<T>(); }

    protected static void Save(int maxLevels, int unlocked, int levelId)
    {
        PlayerPrefs.SetInt("MaxLevels", LevelData._maxLevels = maxLevels);
        PlayerPrefs.SetInt("UnLockedLevels", LevelData._unLockLevels = unlocked);
        PlayerPrefs.SetInt("LevelId", levelId);
    }

    // Taps the two cards of each pair in turn and waits for the pair to resolve.
    protected static void PlayAllPairs()
    {
        foreach (var pair in Scenes.Cards().GroupBy(c => c.Object.name).ToList())
        {
            Tap(pair.First());
            Tap(pair.Last());
            Engine.Run(1.5);
        }
    }

    protected void NoErrors() { Assert.DoesNotContain(Events, e => e.StartsWith("error")); }
}
