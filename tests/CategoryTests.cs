/*
 * Plays the untimed category levels through the Play helpers. Each test loads a scene, advances
 * the engine clock with Engine.Run, and taps the cards of each pair. It then checks which scene is
 * loaded, which panels are active and which lines the engine logged to Events.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using Xunit;

// The untimed category levels (cardSelectionFood/Flag/Letter/Vehicle, cardReveal).
public class CategoryTests : Play
{
    public static IEnumerable<object[]> Levels()
    {
        // Skip(1) drops build index 0 and Take(28) keeps indices 1 to 28. Names starting with
        // "nextScene" are then removed, so only playable levels become theory rows.
        return Scenes.BuildList.Skip(1).Take(28).Where(name => !name.StartsWith("nextScene")).Select(name => new object[] { name });
    }

    [Theory]
    [MemberData(nameof(Levels))]
    public void ClearingTheTableLoadsTheNextScene(string level)
    {
        Load(level);
        // The first three seconds are the opening reveal: the next test shows every card hidden
        // again by then, so taps made earlier would land during the reveal.
        Engine.Run(3);
        PlayAllPairs();
        Assert.True(Shown("winGUI"));
        Engine.Run(8);

        var index = System.Array.IndexOf(Scenes.BuildList, level);
        // The expected scene is the build-list neighbour, except that a level whose name ends in
        // "20" returns to "mainScene".
        Assert.Equal(level.EndsWith("20") ? "mainScene" : Scenes.BuildList[index + 1], Engine.LoadedLevelName);
        NoErrors();
    }

    [Fact]
    public void EachCardShowsItselfOnceAtTheStart()
    {
        Load("vehicle8");
        // The cards are captured before the reveal plays out, so their names can be compared with
        // the face-down cards afterwards.
        var cards = Scenes.Cards();
        Engine.Run(1);
        Assert.All(Scenes.Cards(), c => Assert.Equal(c.Object.name, c.Face));
        Engine.Run(2);

        Assert.All(Scenes.Cards(), c => Assert.Equal("hidden", c.Face));
        foreach (var name in cards.Select(c => c.Object.name).Distinct())
        {
            // Each name is carried by two cards, so two reveal and two hide lines per name mean
            // each card revealed and hid itself exactly once.
            Assert.Equal(2, Events.Count(e => e == name + ": reveal"));
            Assert.Equal(2, Events.Count(e => e == name + ": hide"));
        }
    }

    [Fact]
    public void TheNextSceneWaitsForTheWinSound()
    {
        Load("food4");
        Engine.Run(3);
        PlayAllPairs();
        // After the last pair the scene is still food4 at 0.5 seconds and has moved on by 2.1
        // seconds, so the switch waits within that window.
        Engine.Run(0.5);
        Assert.Equal("food4", Engine.LoadedLevelName);
        Engine.Run(1.6);
        Assert.Equal("nextScenefood8", Engine.LoadedLevelName);
    }

    [Fact]
    public void EscapeGoesToTheFirstScene()
    {
        Load("letter12");
        Escape();

        Assert.Equal(0, Engine.LoadedLevel);
    }
}
