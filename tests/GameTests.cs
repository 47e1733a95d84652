/*
 * Tests run the one shared game from Game: each test calls Home to set coins, level and passed
 * level and return to the start screen, then drives the game with text commands such as click,
 * wait, drag and ui and checks scene objects, sprites, positions and PlayerPrefsManager values.
 * Tests that need a fresh process use Example, which starts the example program in a new temporary
 * folder, pipes commands in and searches what it prints. The game and its saved progress are
 * shared across tests, so tests that swap out the console or the level list put them back in
 * finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class GameTests
{
    /// <summary>
    /// Each Example run gets an empty working directory, so the started program has no
    /// PlayerPrefs.txt unless a test copies one in. The "N" Guid format gives 32 hex digits with no
    /// dashes.
    /// </summary>
    private static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "wordgame-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void TheStartOpensUIStart()
    {
        // Splitting on the Canvas line puts the first screen dump at index 1 and the dump taken
        // after 0.2 seconds at index 2.
        string[] screens = Example(NewFolder(), "screen\nwait 0.2\nscreen\n").Split("Canvas\n");
        Assert.Contains("  UIStart\n    LevelText @0,250 \"LEVEL 1\"", screens[1]);
        Assert.Contains("CoinText @50,0 \"0\"", screens[1]);
        Assert.Contains("      Set\n", screens[1]);
        Assert.Contains("MusicManager audio:BGStart", screens[1]);
        Assert.DoesNotContain("WordImage1", screens[1]);
        // UIManager's Update reached UIStart: AutoFill pressed the first title letters.
        Assert.Contains("WordImg image:WordImage1\n          WordText \"W\"", screens[2]);
    }

    [Fact]
    public void TheTitleLettersFillInAndStartAgain()
    {
        Home();
        // Runs 72 frames with empty commands and records, for each frame, which of the first four
        // title tiles show WordImage1 as 'x'.
        string[] states = Enumerable.Range(0, 72).Select(frame =>
        {
            Run("");
            return string.Concat(Enumerable.Range(0, 4).Select(i => Tile(i).GetComponent<UnityEngine.UI.Image>().sprite.name == "WordImage1" ? "x" : "-"));
        }).ToArray();
        string[] cycle = { "----", "x---", "xx--", "xxx-", "xxxx" };
        // One step every 12 frames, in the title's order, and back to none after the last.
        string[] steps = states.Where((state, i) => i == 0 || state != states[i - 1]).ToArray();
        Assert.Equal(7, steps.Length);
        // Each step must be the cycle's successor of the one before. The modulo 5 wraps "xxxx"
        // back to "----", so the test passes whatever state Home left the title in.
        for (int i = 1; i < steps.Length; i++) Assert.Equal(cycle[(Array.IndexOf(cycle, steps[i - 1]) + 1) % 5], steps[i]);
    }

    [Theory]
    [InlineData(3, "sun", "BGPlayTwo")]
    [InlineData(14, "green", "BGPlayOne")]
    public void PlayOpensTheCurrentLevel(int level, string word, string music)
    {
        // Passing level - 1 marks every earlier level as passed, so the level opens as the current
        // one.
        Home(level: level, passed: level - 1);
        Run("click Play");
        Assert.Equal("Level " + level, Text("LevelText"));
        Assert.Equal(music, Music());
        string board = Letters();
        // Compares the letters as sorted sequences and drops the '.' of empty tiles, because the
        // board can hold more tiles than the word has letters.
        Assert.Equal(word.ToUpper().OrderBy(c => c), board.Replace(".", "").OrderBy(c => c));
        Assert.Equal(new string('.', word.Length), Letters("WordResult"));

        // The word's second letter is entered twice and then an empty tile is entered. The result
        // row must hold that letter once, in the first slot, so a repeated tile and a blank tile
        // add nothing.
        int second = board.IndexOf(char.ToUpper(word[1]));
        Host.Enter(Tile(second));
        Host.Enter(Tile(second));
        Host.Enter(Tile(board.IndexOf('.')));
        Assert.Equal(char.ToUpper(word[1]) + new string('.', word.Length - 1), Letters("WordResult"));
    }

    [Fact]
    public void TheRightWordPassesTheLevel()
    {
        Home(coins: 0, level: 1, passed: 0);
        Run("click Play");
        Swipe("cat");
        // After 0.1 seconds the first result tile has risen, and after a further 0.6 seconds the
        // success screen shows the level and word. The coin flight is over by 2.2 seconds, leaving
        // 10 coins.
        Run("wait 0.1");
        Assert.True(Tile(0, "WordResult").transform.localPosition.y > 0);
        Run("wait 0.6");
        Assert.Equal("LEVEL 1", Text("LevelText#2"));
        Assert.Equal("cat", Text("StringText"));
        Assert.True(Find("CoinFly").activeInHierarchy);
        Run("wait 1.5");
        Assert.False(Shown("CoinFly"));
        Assert.Equal("10", Text("CoinText"));
        Assert.Equal(2, PlayerPrefsManager.Instance().CurrentLevel);
        Assert.Equal(1, PlayerPrefsManager.Instance().PassedLevel);

        Run("click Play");
        Assert.False(Shown("UISuccess"));
        Assert.Equal("Level 2", Text("LevelText"));
        // Level 2's letters sorted are D, G, O, the word the later tests swipe as "dog".
        Assert.Equal("DGO", string.Concat(Letters().Replace(".", "").OrderBy(c => c)));
    }

    [Fact]
    public void PassingTheLastLevelKeepsItAndPlaysLevelOneNext()
    {
        // Level 40 is the last of the 40 levels. Passing it sets the passed level to 40 but leaves
        // the current level at 40, and Play then opens level 1.
        Home(level: 40, passed: 39);
        Run("click Play");
        Swipe("treasure");
        Run("wait 2");
        Assert.Equal(40, PlayerPrefsManager.Instance().CurrentLevel);
        Assert.Equal(40, PlayerPrefsManager.Instance().PassedLevel);
        Run("click Play");
        Assert.Equal("Level 1", Text("LevelText"));
    }

    [Fact]
    public void ReplayingAnOlderLevelGivesCoinsButNoProgress()
    {
        // The second LevelButton opens level 2 ("dog") while level 5 is current. Winning it adds
        // 10 coins, but the current and passed levels stay at 5 and 4.
        Home(coins: 0, level: 5, passed: 4);
        Run("click Set");
        Run("click Map");
        Run("click LevelButton#2");
        Swipe("dog");
        Run("wait 2");
        Assert.Equal(10, PlayerPrefsManager.Instance().PlayerCoin);
        Assert.Equal(5, PlayerPrefsManager.Instance().CurrentLevel);
        Assert.Equal(4, PlayerPrefsManager.Instance().PassedLevel);
    }

    [Fact]
    public void AnInterstitialShowsWhenTheLoadsAreAMultipleOfFive()
    {
        // The console is redirected to capture the ad lines the game prints. It is restored in
        // finally so later output goes to the real console.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        try
        {
            Console.SetOut(log);
            // With the counter at 4 the run must log an interstitial and no banner. At 5 it must
            // log a banner and no interstitial.
            foreach (int loaded in new[] { 4, 5 })
            {
                Home(level: 2, passed: 1);
                AdmobManager.Instance().adShowTime = loaded;
                Run("click Play");
                // Cleared after Play so that only lines from the swipe and the two-second wait are
                // checked.
                log.GetStringBuilder().Clear();
                Swipe("dog");
                Run("wait 2");
                Assert.Contains(loaded == 4 ? "ad: interstitial shown" : "ad: banner shown", log.ToString());
                Assert.DoesNotContain(loaded == 4 ? "ad: banner shown" : "ad: interstitial shown", log.ToString());
            }
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void AWrongWordClearsTheRowAndLaysTheLettersOutAgain()
    {
        Home(coins: 0);
        Run("click Play");
        // Swipes level 1's letters in the wrong order for "cat".
        Swipe("act");
        Assert.Equal("...", Letters("WordResult"));
        Assert.Equal("ACT", string.Concat(Letters().Replace(".", "").OrderBy(c => c)));
        // Level 1's board has four tiles, one of them empty. Each tile that still holds a letter
        // must be back on the WordImage2 sprite.
        Assert.All(Enumerable.Range(0, 4).Where(i => Letters()[i] != '.'), i => Assert.Equal("WordImage2", Tile(i).GetComponent<UnityEngine.UI.Image>().sprite.name));
        Run("wait 2");
        Assert.False(Shown("UISuccess"));
        Assert.Equal(1, PlayerPrefsManager.Instance().CurrentLevel);
    }

    [Fact]
    public void ResetLaysTheLettersOutAgain()
    {
        Home();
        Run("click Play");
        Swipe("c");
        Assert.Equal("C..", Letters("WordResult"));
        // ExButton empties the result row. The full word then still passes, which shows the
        // letters were made usable again.
        Run("click ExButton");
        Assert.Equal("...", Letters("WordResult"));
        Swipe("cat");
        Run("wait 1");
        Assert.True(Shown("UISuccess"));
    }

    [Fact]
    public void ATipCostsTenCoinsAndBouncesTheNextLetter()
    {
        // Level 4's word starts with M and then A. After M is swiped, a tip must bounce the tile
        // holding A and take 15 coins down to 5.
        Home(coins: 15, level: 4, passed: 3);
        Run("click Play");
        Swipe("m");
        Run("click TipButton");
        Run("wait 0.1");
        Assert.Equal(5, PlayerPrefsManager.Instance().PlayerCoin);
        Assert.Equal("5", Text("CoinText"));
        int[] bouncing = Enumerable.Range(0, 4).Where(i => Tile(i).transform.localPosition.y > 0).ToArray();
        Assert.Equal(new[] { Letters().IndexOf('A') }, bouncing);

        // The one-second wait lets the bounce settle back to y = 0. A second tip with only 5 coins
        // then neither charges nor bounces any tile.
        Run("wait 1");
        Run("click TipButton");
        Run("wait 0.1");
        Assert.Equal(5, PlayerPrefsManager.Instance().PlayerCoin);
        Assert.DoesNotContain(Enumerable.Range(0, 4), i => Tile(i).transform.localPosition.y > 0);
    }

    [Fact]
    public void ALevelWithShowTipsGivesItsFirstTipFree()
    {
        // Level 1 with no coins: the first tip is free and bounces C, the word's first letter. The
        // second tip does nothing and costs nothing.
        Home(coins: 0, level: 1);
        Run("click Play");
        Run("click TipButton");
        Run("wait 0.1");
        Assert.True(Tile(Letters().IndexOf('C')).transform.localPosition.y > 0);
        Run("wait 1");
        Run("click TipButton");
        Run("wait 0.1");
        Assert.DoesNotContain(Enumerable.Range(0, 4), i => Tile(i).transform.localPosition.y > 0);
        Assert.Equal(0, PlayerPrefsManager.Instance().PlayerCoin);
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicAndClose()
    {
        Home();
        Run("click Set");
        // UISet opens scaled below 1 and reaches scale 1, to three decimal places, within 0.5
        // seconds.
        Assert.True(Find("UISet").transform.localScale.x < 1);
        Run("wait 0.5");
        Assert.Equal(1, Find("UISet").transform.localScale.x, 3);
        AudioSource[] sources = Find("MusicManager").GetComponents<AudioSource>();
        // Toggling each switch once hides both On icons and mutes both audio sources. Toggling
        // again restores them.
        Run("click Sound");
        Run("click Music");
        Assert.False(Shown("SoundOn") || Shown("MusicOn"));
        Assert.True(sources[0].mute && sources[1].mute);
        Run("click Sound");
        Run("click Music");
        Assert.True(Shown("SoundOn") && Shown("MusicOn"));
        Assert.False(sources[0].mute || sources[1].mute);
        Run("click Close");
        Assert.False(Shown("UISet"));
        Assert.True(Shown("UIStart"));
    }

    [Fact]
    public void SettingsGoHomeAndToTheMap()
    {
        Home();
        Run("click Play");
        Run("click Set");
        Run("click Home");
        Assert.True(Shown("UIStart"));
        Assert.False(Shown("UIPlay") || Shown("UISet"));
        Run("click Set");
        Run("click Map");
        Assert.True(Shown("UIMap"));
        Assert.False(Shown("UIStart") || Shown("UISet"));
        Run("click Back");
        Assert.True(Shown("UIStart"));
        Assert.False(Shown("UIMap"));
    }

    [Fact]
    public void TheMapOpensAtTheFirstUnpassedLevelAndTurnsPages()
    {
        // Level 25 falls on the second page, which holds levels 21 to 40. The map opens there at x
        // = 0 with only the Right arrow, showing a passed star for 24, a shining star for 25 and a
        // gray star for 26.
        Home(level: 25, passed: 24);
        Run("click Set");
        Run("click Map");
        Assert.Equal(0, Find("LevelContentS").transform.localPosition.x);
        Assert.True(Shown("Right"));
        Assert.False(Shown("Left"));
        Assert.Equal("SpriteStar", Star(24));
        Assert.Equal("SpriteStar+StarShine", Star(25));
        Assert.Equal("SpriteStarGray", Star(26));

        // A drag of 15 snaps back, and a drag of 30 turns to the first page, leaving the second
        // page at x = 500 with no Right arrow. The threshold therefore lies between the two
        // distances.
        Run("drag LevelButton#30 15");
        Run("wait 1");
        Assert.Equal(0, Find("LevelContentS").transform.localPosition.x);
        Run("drag LevelButton#30 30");
        Run("wait 1");
        Assert.Equal(0, Find("LevelContentF").transform.localPosition.x);
        Assert.Equal(500, Find("LevelContentS").transform.localPosition.x);
        Assert.False(Shown("Right"));
        Run("click Left");
        Run("wait 1");
        Assert.Equal(0, Find("LevelContentS").transform.localPosition.x);
    }

    [Fact]
    public void TheMapHasAPageForALastPageOfFewerThanTwentyLevels()
    {
        Home(level: 25, passed: 24);
        WordConfig[] levels = WordConfigManager.Instance().levelInfor;
        // Cutting the list to 25 levels leaves five on the second page. DestroyUI makes the map
        // rebuild from the shorter list.
        WordConfigManager.Instance().levelInfor = levels.Take(25).ToArray();
        UIManager.DestroyUI("UIMap");
        try
        {
            Run("click Set");
            Run("click Map");
            Assert.Equal(0, Find("LevelContentS").transform.localPosition.x);
            Assert.Equal("SpriteStar+StarShine", Star(25));
            Assert.False(Shown("Left"));
        }
        finally
        {
            // The full list is restored and the map destroyed again, so later tests rebuild it
            // with all 40 levels.
            WordConfigManager.Instance().levelInfor = levels;
            UIManager.DestroyUI("UIMap");
        }
    }

    /// <summary>
    /// Picks the page by whether the level is above 20, and the button by (level - 1) % 20: level
    /// 25 is child 4 of LevelContentS. It also asserts that the button's label is the level number,
    /// then returns the star sprite name with "+material" when a material is set.
    /// </summary>
    private static string Star(int level)
    {
        Transform content = Find(level > 20 ? "LevelContentS" : "LevelContentF").transform;
        UnityEngine.UI.Image star = content.GetChild((level - 1) % 20).GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>();
        Assert.Equal(level.ToString(), content.GetChild((level - 1) % 20).GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
        return star.sprite.name + (star.material != null ? "+" + star.material.name : "");
    }

    [Fact]
    public void ALockedLevelDoesNothingAndAnOpenOnePlays()
    {
        Home(level: 2, passed: 1);
        Run("click Set");
        Run("click Map");
        // Level 3 is locked while level 2 is current, so its button leaves the map open. Clicking
        // level 2's star plays level 2.
        Run("click LevelButton#3");
        Assert.True(Shown("UIMap"));
        Run("click StarImage#2");
        Assert.False(Shown("UIMap"));
        Assert.Equal("Level 2", Text("LevelText"));
    }

    [Fact]
    public void ProgressOutlivesARun()
    {
        Home(coins: 0, level: 1, passed: 0);
        Run("click Play");
        Swipe("cat");
        Run("wait 2");
        string folder = NewFolder();
        // The progress saved after passing level 1 is copied into a fresh folder. A second process
        // must then show level 2, 10 coins and the map stars from that file.
        File.Copy("PlayerPrefs.txt", Path.Combine(folder, "PlayerPrefs.txt"));
        string screen = Example(folder, "screen\nclick Set\nclick Map\nscreen\n");
        Assert.Contains("LEVEL 2", screen);
        Assert.Contains("CoinText @50,0 \"10\"", screen);
        Assert.Contains("StarImage image:SpriteStar\n            LevelText \"1\"", screen);
        Assert.Contains("StarImage image:SpriteStar+StarShine\n            LevelText \"2\"", screen);
    }

    [Fact]
    public void TheDemoPanelsShowEachOther()
    {
        Home();
        // Opens the second demo panel directly. Its Img3 and the first panel's Img1 each switch to
        // the other panel.
        Run("ui UISecondPanel");
        Run("click Img3");
        Assert.True(Shown("UIFirstPanel"));
        Assert.False(Shown("UISecondPanel"));
        Run("click Img1");
        Assert.True(Shown("UISecondPanel"));
        Assert.False(Shown("UIFirstPanel"));
    }

    [Fact]
    public void EveryLevelFitsItsBoardAndTheLevelsGrow()
    {
        // There must be 40 levels, numbered 1 to 40 in order, with lowercase words that fit a
        // MapLength by MapLength board. Word length and board size may never shrink from one level
        // to the next; for example, a MapLength of 2 gives four tiles, enough for a three-letter
        // word.
        WordConfig[] levels = WordConfigManager.Instance().levelInfor;
        Assert.Equal(40, levels.Length);
        for (int i = 0; i < levels.Length; i++)
        {
            Assert.Equal(i + 1, levels[i].Level);
            Assert.Equal(levels[i].SourceString.ToLower(), levels[i].SourceString);
            Assert.True(levels[i].SourceString.Length <= levels[i].MapLength * levels[i].MapLength);
            Assert.True(i == 0 || levels[i].SourceString.Length >= levels[i - 1].SourceString.Length && levels[i].MapLength >= levels[i - 1].MapLength);
        }
    }
}
