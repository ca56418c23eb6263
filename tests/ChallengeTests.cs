/*
 * Tests the sixteen timed challenge levels, their countdown, and the win and lose panels. Level(n)
 * maps challenge n to build index 29 + n, so challenge 1 is index 30. Taps go through the Play
 * helpers, and the tests read GUIText values, button labels and logged Events. Progress is checked
 * in PlayerPrefs "UnLockedLevels" after GameController receives the nextUnLockLe or tryAgainClick
 * messages.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The timed challenge levels and their result panel (LevelSelected scripts).
public class ChallengeTests : Play
{
    /// <summary>
    /// Yields 1 to count as one-argument rows. A count of 16 covers every challenge, while 15
    /// leaves out the last so that n + 1 stays a valid level.
    /// </summary>
    public static IEnumerable<object[]> Levels(int count)
    {
        return Enumerable.Range(1, count).Select(n => new object[] { n });
    }

    /// <summary>
    /// For example, n = 1 reads BuildList[30].
    /// </summary>
    static string Level(int n) { return Scenes.BuildList[29 + n]; }

    [Theory]
    [MemberData(nameof(Levels), 16)]
    public void PlayingEveryPairShowsTheWinPanel(int n)
    {
        Load(Level(n));
        PlayAllPairs();

        Assert.True(Shown("winGUI"));
        Assert.False(Shown("loseGUI"));
        Assert.Empty(Scenes.Cards());
        Assert.Contains("matchSound played at pitch 0.5", Events);
        NoErrors();
    }

    [Fact]
    public void TheTimerCountsDownEachSecond()
    {
        Load("challenge01_8_20");
        Engine.Run(1);
        // The timer here starts from 20: one second shows 00:19 and two show 00:18.
        Assert.Equal("00:19", Find("timeGUI").GetComponent<GUIText>().text);
        Engine.Run(1);
        Assert.Equal("00:18", Find("timeGUI").GetComponent<GUIText>().text);
    }

    [Fact]
    public void RunningOutOfTimeShowsTheLosePanelAndStopsTaps()
    {
        Load("challenge13_8_7");
        Engine.Run(7.1);

        // At zero the text reads "00:0", and that exact string is what is expected.
        Assert.Equal("00:0", Find("timeGUI").GetComponent<GUIText>().text);
        Assert.True(Shown("loseGUI"));
        Assert.Equal(new[] { "try again" }, Labels());
        // Once time is up, a tap must not turn any card face up.
        Tap(Scenes.Cards()[0]);
        Assert.All(Scenes.Cards(), c => Assert.Equal("hidden", c.Face));
    }

    [Fact]
    public void TheLastLevelReturnsToTheLevelSelectAfterNinetySeconds()
    {
        Load("challenge16_24_48");
        PlayAllPairs();
        // With every pair cleared, the last level stays put for 89 seconds and switches at 90,
        // without showing the lose panel.
        Engine.Run(89);
        Assert.Equal("challenge16_24_48", Engine.LoadedLevelName);
        Engine.Run(1);

        Assert.Equal("challengeTestScene", Engine.LoadedLevelName);
        Assert.DoesNotContain("loseGUI shown", Events);
    }

    [Fact]
    public void EscapeGoesToTheLevelSelect()
    {
        Load("challenge05_8_15");
        Escape();

        Assert.Equal("challengeTestScene", Engine.LoadedLevelName);
    }

    [Fact]
    public void AMismatchHidesBothCardsAndKeepsTheCount()
    {
        Load("challenge01_8_20");
        var cards = Scenes.Cards();
        var first = cards[0];
        // Picks the first card with a different name, so the two taps are guaranteed to mismatch.
        var other = cards.First(c => c.Object.name != first.Object.name);
        Tap(first);
        Tap(other);
        Engine.Run(0.5);
        // Half a second after the mismatch both cards are still face up; one second later both are
        // hidden, and none are removed.
        Assert.Equal(2, Scenes.Cards().Count(c => c.Face != "hidden"));
        Engine.Run(1);

        Assert.All(Scenes.Cards(), c => Assert.Equal("hidden", c.Face));
        Assert.Equal(8, Scenes.Cards().Count);
        Assert.Equal(8, Script<cardSelectionChallenge01>().cardsLeft);
        Assert.Contains("cardFlipDown played", Events);
    }

    [Fact]
    public void TappingTheSameCardTwiceKeepsItSelected()
    {
        Load("challenge01_8_20");
        var first = Scenes.Cards()[0];
        Tap(first);
        // A second tap on the same card does not count as a pair. The card stays face up, and
        // tapping its partner afterwards removes both, taking the count from 8 to 6.
        Tap(first);
        Engine.Run(1);
        Assert.Equal(first.Object.name, Scenes.Cards()[0].Face);

        Tap(Scenes.Cards().Last(c => c.Object.name == first.Object.name));
        Engine.Run(1.5);
        Assert.Equal(6, Scenes.Cards().Count);
        Assert.Equal(6, Script<cardSelectionChallenge01>().cardsLeft);
        Assert.Contains("matchSound played", Events);
    }

    [Fact]
    public void NextAfterTheHighestLevelOpensTheFollowingOne()
    {
        Load("challengeTestScene");
        TapButton("unLock");
        // This frame lets the first challenge load before its pairs are played.
        Engine.Frame();
        PlayAllPairs();
        TapButton("next");
        Engine.Frame();

        Assert.Equal("challengeTestScene", Engine.LoadedLevelName);
        // After next, the first two levels read unLock and the third stays Locked, matching
        // progress 2.
        Assert.Equal(new[] { "unLock", "unLock", "Locked" }, Labels().Take(3));
        Assert.Equal(2, PlayerPrefs.GetInt("UnLockedLevels"));
    }

    [Theory]
    [MemberData(nameof(Levels), 15)]
    public void NextRaisesProgressOnlyFromTheHighestLevel(int n)
    {
        // Here the highest unlocked level equals the current LevelId, so nextUnLockLe raises
        // progress to n + 1. No frame is needed before the check because the value is already
        // saved.
        Save(16, n, n);
        Load(Level(n));
        Find("GameController").SendMessage("nextUnLockLe");
        Assert.Equal(n + 1, PlayerPrefs.GetInt("UnLockedLevels"));

        // Now the current level is below the highest unlocked one, so progress stays n + 1 and the
        // level select loads instead.
        Save(16, n + 1, n);
        Find("GameController").SendMessage("nextUnLockLe");
        Engine.Frame();
        Assert.Equal(n + 1, PlayerPrefs.GetInt("UnLockedLevels"));
        Assert.Equal("challengeTestScene", Engine.LoadedLevelName);
    }

    [Theory]
    [MemberData(nameof(Levels), 16)]
    public void TryAgainReloadsTheLevel(int n)
    {
        Load(Level(n));
        Engine.Run(0.5);
        Find("GameController").SendMessage("tryAgainClick");
        Engine.Frame();

        // Two load lines, the first load and the reload, both carry build index 29 + n.
        Assert.Equal(2, Events.Count(e => e == "scene loaded: " + Level(n) + " (" + (29 + n) + ")"));
        NoErrors();
    }
}
