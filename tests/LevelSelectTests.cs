/*
 * Covers the challenge level select: button labels and rectangles built from saved progress,
 * scaling with screen width, taps on locked levels, and messages sent to LevelSelect. It also
 * covers LevelData's static level list and its defaults. Progress is preset with Save, which
 * writes both PlayerPrefs and LevelData's static fields. ChallengeMenuTests taps each challenge
 * menu button in turn.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The level select (MainGUI), the messages it takes, and LevelData's rules.
public class LevelSelectTests : Play
{
    [Fact]
    public void FirstRunOpensLevelOneAndItsButtonLoadsIt()
    {
        Load("challengeTestScene");

        // A fresh install shows one unlocked level and fifteen locked ones, and writes the
        // defaults 16 and 1.
        Assert.Equal(new[] { "unLock" }.Concat(Enumerable.Repeat("Locked", 15)), Labels());
        // The rectangle prints as (x, y, widthxheight). Button 15 sits 300 to the right of and 300
        // below button 0.
        Assert.Equal("(51, 151, 80x80)", Engine.Buttons[0].Rect.ToString());
        Assert.Equal("(351, 451, 80x80)", Engine.Buttons[15].Rect.ToString());
        Assert.Equal(16, PlayerPrefs.GetInt("MaxLevels"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnLockedLevels"));

        TapButton("unLock");
        // Level one is build index 30, and its number is stored as LevelId 1.
        Assert.Equal(30, Engine.LoadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));
        NoErrors();
    }

    [Fact]
    public void ButtonsScaleWithTheScreenWidth()
    {
        // At width 960 the first button's position and size are double those asserted in the first
        // test. The point (250, 450) falls inside 102–262 by 302–462, so it hits that button.
        Engine.SetScreen(960, 1600);
        Load("challengeTestScene");

        Assert.Equal("(102, 302, 160x160)", Engine.Buttons[0].Rect.ToString());
        Tap(250, 450);
        Assert.Equal("challenge01_8_20", Engine.LoadedLevelName);
    }

    [Fact]
    public void ALockedLevelDoesNothing()
    {
        Load("challengeTestScene");
        // This point misses the first button (x 51 to 131), which is the only unlocked one, so
        // nothing loads and LevelId stays 0.
        Tap(191, 191);

        Assert.Equal("challengeTestScene", Engine.LoadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelId"));
    }

    [Fact]
    public void SavedProgressIsKept()
    {
        Save(16, 5, 0);
        Load("challengeTestScene");

        Assert.Equal(Enumerable.Repeat("unLock", 5).Concat(Enumerable.Repeat("Locked", 11)), Labels());
        Assert.Equal(5, PlayerPrefs.GetInt("UnLockedLevels"));
        // The load of build index 34 (29 + 5) and LevelId 5 show that this point hits the fifth
        // button.
        Tap(91, 291);
        Assert.Equal(34, Engine.LoadedLevel);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelId"));
    }

    [Fact]
    public void EscapeGoesToTheMainMenu()
    {
        Load("challengeTestScene");
        Escape();

        Assert.Equal("mainScene", Engine.LoadedLevelName);
    }

    [Fact]
    public void BackToChallengeLevelsLoadsTheLevelSelect()
    {
        Load("challengeTestScene");
        Find("LevelSelect").SendMessage("backToChallengeLevels");
        Engine.Frame();

        Assert.Equal("challengeTestScene", Engine.LoadedLevelName);
        // Index 29 is the level select scene itself.
        Assert.Equal(29, Engine.LoadedLevel);
    }

    [Fact]
    public void APurchaseOpensAllSixteenLevels()
    {
        Load("challengeTestScene");
        Find("LevelSelect").SendMessage("purchasedChallengeCon");
        Engine.Frame();

        Assert.Equal(Enumerable.Repeat("unLock", 16), Labels());
        Assert.Equal(16, PlayerPrefs.GetInt("UnLockedLevels"));
    }

    [Fact]
    public void TheLevelListFollowsWhatIsSaved()
    {
        // With nothing saved the list is empty. After saving 16 levels with 3 unlocked, it holds
        // three unLock entries and thirteen Locked ones.
        Assert.Empty(LevelData.addLevels());
        Save(16, 3, 0);
        Assert.Equal(Enumerable.Repeat("unLock", 3).Concat(Enumerable.Repeat("Locked", 13)), LevelData.addLevels());
    }

    [Fact]
    public void DefaultsAreSavedOnlyWhenNothingIs()
    {
        LevelData.SaveData();
        Assert.Equal(new[] { 16, 1 }, new[] { PlayerPrefs.GetInt("MaxLevels"), PlayerPrefs.GetInt("UnLockedLevels") });

        // Once a value is set, SaveData writes the field as it stands, here 7, rather than the
        // default.
        LevelData._unLockLevels = 7;
        LevelData.SaveData();
        Assert.Equal(7, PlayerPrefs.GetInt("UnLockedLevels"));
    }
}

// The challenge menu.
public class ChallengeMenuTests : Play
{
    [Fact]
    public void EachButtonLoadsItsChallenge()
    {
        // The menu is reloaded on each pass because every tap leaves it. Button "challengeNN"
        // loads build index 29 + n.
        for (var n = 1; n <= 16; n++)
        {
            Load("challengeMeunTest");
            TapButton("challenge" + n.ToString("00"));
            Assert.Equal(29 + n, Engine.LoadedLevel);
        }
        NoErrors();
    }
}
