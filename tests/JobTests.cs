/*
 * Plays the game through the base class's tap, key and wait commands, one test per job, and checks
 * scenes, prefs, tile cells, timers, panel scales and the captured console. Each test starts on
 * the fresh Menu that the base constructor opens. Board tests call StartLevel, often with a small
 * hand-laid layout so the outcome is known, then tap tiles as "row col" and wait before reading
 * Layout or the texts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test for each job in the game's list, played as a user would.
public class JobTests : GameTest
{
    /// <summary>
    /// Empty prefs read as 1 hint, 0 shuffles and level 1, and the logo reaches the origin only
    /// after ten seconds. Once the prefs are set, Game.Start and the trip through Option and Exit
    /// leave the manager holding 4, 0 and 7.
    /// </summary>
    [Fact]
    public void MenuShakesSettlesAndLoadsThePrefs()
    {
        Assert.NotEqual(new Vector3(0, 0), GameObject.Find("Logo").transform.position);
        Assert.Equal((1, 0, 1), (PlayerPrefs.GetInt("Hint"), PlayerPrefs.GetInt("Random"), PlayerPrefs.GetInt("Level")));
        Play("wait 10.1");
        Assert.Equal(new Vector3(0, 0), GameObject.Find("Logo").transform.position);
        PlayerPrefs.SetInt("Hint", 4);
        PlayerPrefs.SetInt("Level", 7);
        Game.Start();
        Play("tap Option", "tap Exit");
        Assert.Equal((4, 0, 7), (GameManager.instance.numHint, GameManager.instance.numRandom, GameManager.instance.numLv));
    }

    [Fact]
    public void PlayLoadsTheLevel()
    {
        Play("tap Play");
        Assert.Equal("Man1", SceneManager.current);
    }

    [Fact]
    public void OptionShowsHowToPlayAndExitGoesBack()
    {
        Play("tap Option");
        Assert.Equal("Huongdan1", SceneManager.current);
        Play("tap Exit");
        Assert.Equal("Menu", SceneManager.current);
    }

    [Fact]
    public void EscapeQuits()
    {
        Play("key Escape");
        Assert.True(Game.HasQuit);
    }

    /// <summary>
    /// While the quit dialog is open, a Play tap stays on the Menu; No closes the dialog and turns
    /// Play's collider back on, and Yes quits.
    /// </summary>
    [Fact]
    public void QuitDialogHoldsPlayUntilNo()
    {
        Play("tap Quit", "tap Play");
        Assert.Equal("Menu", SceneManager.current);
        Assert.True(GameObject.Find("ExitDialog") != null);
        Play("tap No");
        Assert.True(GameObject.Find("ExitDialog") == null);
        Assert.True(GameObject.Find("Play").GetComponent<BoxCollider2D>().enabled);
        Play("tap Quit", "tap Yes");
        Assert.True(Game.HasQuit);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Play("tap Rate");
        Assert.Equal(1, Count("market://details?id=com.example.tilematch"));
    }

    [Fact]
    public void SoundFlipsTheIconAndMutesTheLevel()
    {
        Play("tap Sound");
        Assert.Equal("off", GameObject.Find("Sound").GetComponent<SpriteRenderer>().sprite.name);
        Play("tap Play");
        Assert.True(Main.GetComponent<AudioSource>().mute);
    }

    /// <summary>
    /// Level 1 gets 8 or 9 columns and 100 seconds, and level 11 gets 10 or 11 columns and 150
    /// seconds. Rows 0 and 7 and the outer columns stay empty, so 9 columns leave 6 × 7 = 42 tiles,
    /// with each kind appearing an even number of times.
    /// </summary>
    [Theory]
    [InlineData(1, 8, 9, 100)]
    [InlineData(11, 10, 11, 150)]
    public void NewBoardFitsTheLevel(int level, int minColumns, int maxColumns, float time)
    {
        StartLevel(level);
        Assert.Equal(8, Main._sohang);
        Assert.InRange(Main._socot, minColumns, maxColumns);
        Assert.All(Tiles.Where(t => t.ChiSoHang % 7 == 0 || t.ChiSoCot == 0 || t.ChiSoCot == Main._socot - 1), t => Assert.True(t.GiaTri < 0));
        Assert.Equal(6 * (Main._socot - 2), Tiles.Count(t => t.GiaTri > 0));
        Assert.All(Tiles.Where(t => t.GiaTri > 0).GroupBy(t => t.GiaTri), kind => Assert.Equal(0, kind.Count() % 2));
        Play("wait 10");
        Assert.InRange(Main.timer, time - 10.2f, time - 10);
        // The bar sits at -600 with full time and moves toward 0 as time runs down: 90 of 100
        // seconds left puts it at -540.
        Assert.Equal(-600 * Main.timer / time, Main.timeLine.transform.localPosition.x, 0);
        Assert.Equal(("Level " + level, "0", "1", "0"), (Main.txtLv.text, Main.txtScore.text, Main.txtHint.text, Main.txtRandom.text));
    }

    /// <summary>
    /// Kind 1 at (3,2) and (3,5) joins straight along row 3, so one line shows; it is gone within
    /// 0.15 seconds, and the pair scores 20.
    /// </summary>
    [Fact]
    public void MatchDrawsThePathAndEatsThePair()
    {
        StartLevel(1, "3,2:1 3,5:1 5,5:2 6,5:2");
        Play("tap 3 2", "tap 3 5");
        Assert.Equal(1, Lines);
        Play("wait 0.15");
        Assert.Equal(0, Lines);
        Assert.Equal("5,5:2 6,5:2", Layout);
        Assert.Equal("20", Main.txtScore.text);
    }

    /// <summary>
    /// Eating kind 1 at (3,2) and (4,2) leaves gaps that the level fills its own way: level 1 moves
    /// nothing, level 2 drops (2,2) to (4,2), level 3 lifts (5,2) to (3,2), level 4 slides (3,3)
    /// left and level 20 slides (3,1) right.
    /// </summary>
    [Theory]
    [InlineData(1, "2,2:2 3,1:3 3,3:3 5,2:2")]
    [InlineData(3, "2,2:2 3,1:3 3,2:2 3,3:3")]
    [InlineData(2, "3,1:3 3,3:3 4,2:2 5,2:2")]
    [InlineData(4, "2,2:2 3,1:3 3,2:3 5,2:2")]
    [InlineData(20, "2,2:2 3,2:3 3,3:3 5,2:2")]
    public void RemovalFollowsTheLevelsStyle(int level, string after)
    {
        StartLevel(level, "2,2:2 3,1:3 3,2:1 3,3:3 4,2:1 5,2:2");
        Play("tap 3 2", "tap 4 2", "wait 1");
        Assert.Equal(after, Layout);
    }

    /// <summary>
    /// With (1,1) and (1,5) gone, each kind in the remaining square is walled off by the other, so
    /// no move is left. The hint still finds a joining pair, and its 20 points bring the score to
    /// 40.
    /// </summary>
    [Fact]
    public void BoardWithNoMoveIsDealtAgain()
    {
        StartLevel(1, "1,1:3 1,5:3 3,3:1 3,4:2 4,3:2 4,4:1");
        Play("tap 1 1", "tap 1 5", "wait 1");
        GameManager.instance.numHint = 1;
        Play("tap Hint");
        ConPikachuScripts[] pair = Marked.ToArray();
        Assert.Equal(2, pair.Length);
        Play($"tap {pair[0].ChiSoHang} {pair[0].ChiSoCot}", $"tap {pair[1].ChiSoHang} {pair[1].ChiSoCot}", "wait 1");
        Assert.Equal("40", Main.txtScore.text);
    }

    [Fact]
    public void HintShowsAPairThatJoins()
    {
        StartLevel(1);
        Play("tap Hint");
        ConPikachuScripts[] pair = Marked.ToArray();
        Assert.Equal("0", Main.txtHint.text);
        Play($"tap {pair[0].ChiSoHang} {pair[0].ChiSoCot}", $"tap {pair[1].ChiSoHang} {pair[1].ChiSoCot}", "wait 1");
        Assert.Equal("20", Main.txtScore.text);
    }

    [Fact]
    public void ShuffleDealsTheSameTilesOverTheSameCells()
    {
        // Cells 1 to 6 each way, less those whose product is 4 or 20, take kinds in pairs: i / 2 +
        // 1 gives kind 1 to the first two cells.
        var cells = from row in Enumerable.Range(1, 6) from col in Enumerable.Range(1, 6) where row * col != 4 && row * col != 20 select row + "," + col;
        StartLevel(1, string.Join(" ", cells.Select((cell, i) => cell + ":" + (i / 2 + 1))));
        string before = Layout;
        GameManager.instance.numRandom = 1;
        Play("tap Shuffle");
        Assert.NotEqual(before, Layout);
        Assert.Equal(Cells(before), Cells(Layout));
        Assert.Equal(Kinds(before), Kinds(Layout));
        Assert.Equal("0", Main.txtRandom.text);
    }

    static string[] Cells(string layout) => layout.Split(' ').Select(tile => tile.Split(':')[0]).ToArray();

    /// <summary>
    /// Sorted kinds compare which tiles are present, whatever cells they sit in.
    /// </summary>
    static string[] Kinds(string layout) => layout.Split(' ').Select(tile => tile.Split(':')[1]).OrderBy(kind => kind).ToArray();

    /// <summary>
    /// Level 1 still has 3.5 of its 100 seconds left at 96.5. Once past the end, the loss panel
    /// shows, time stops, and the interstitial appears only once.
    /// </summary>
    [Fact]
    public void TimeRunningOutLosesOnce()
    {
        StartLevel(1);
        Play("wait 96.5");
        Assert.Equal(0, Main.lose.transform.localScale.x);
        Play("wait 1", "wait 5");
        Assert.Equal(1, Main.lose.transform.localScale.x);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("(ad: interstitial)"));
    }

    [Theory]
    [InlineData(1, 1, 1)]
    [InlineData(2, 2, 0)]
    public void ClearingTheBoardWinsAndRewards(int level, int hints, int shuffles)
    {
        StartLevel(level, "3,3:1 3,4:1");
        Play("tap 3 3", "tap 3 4", "wait 1");
        Assert.Equal(1, Main.win.transform.localScale.x);
        // The bonus is twice the whole seconds left: 99.4 seconds left gives 198 and a total of
        // 218, which is also the high score.
        int bonus = (int)Main.timer * 2;
        Assert.Equal(("Level: " + level, "Bonus " + bonus), (Main.txtWinLv.text, Main.txtBonus.text));
        Assert.Equal((" Total Score: " + (20 + bonus), "High Score: " + (20 + bonus)), (Main.txtWinScore.text, Main.txtHighScore.text));
        Assert.Equal((level + 1, hints, shuffles, 20 + bonus), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Hint"), PlayerPrefs.GetInt("Random"), PlayerPrefs.GetInt("HighScore")));
    }

    /// <summary>
    /// Next after the win starts level 2 with fresh time. Next again, 97 seconds on, keeps level 2
    /// and deals a full board.
    /// </summary>
    [Fact]
    public void NextPlaysTheNewLevelAfterAWinAndRetriesAfterALoss()
    {
        StartLevel(1, "3,3:1 3,4:1");
        Play("tap 3 3", "tap 3 4", "wait 1", "tap Next", "wait 1");
        Assert.Equal("Level 2", Main.txtLv.text);
        Assert.Equal(0, Main.win.transform.localScale.x);
        Assert.InRange(Main.timer, 98.8f, 99.1f);
        Play("wait 97", "tap Next", "wait 1");
        Assert.Equal("Level 2", Main.txtLv.text);
        Assert.Equal(0, Main.lose.transform.localScale.x);
        Assert.InRange(Main.timer, 98.8f, 99.1f);
        Assert.Equal(6 * (Main._socot - 2), Tiles.Count(t => t.GiaTri > 0));
    }

    [Fact]
    public void PauseStopsTimeAndShowsAnAdExceptEveryThirdFromTheFourth()
    {
        StartLevel(1);
        Play("tap Pause");
        float timer = Main.timer, bar = Main.timeLine.transform.localPosition.x;
        Play("wait 2");
        Assert.Equal((timer, bar), (Main.timer, Main.timeLine.transform.localPosition.x));
        Assert.Equal(1, Main.pause.transform.localScale.x);
        Play("tap Resume", "wait 1");
        Assert.Equal(0, Main.pause.transform.localScale.x);
        Assert.InRange(Main.timer, timer - 1.2f, timer - 1);
        // Pauses 2 to 7 make seven in all; five interstitials mean pauses 4 and 7 show none.
        for (int i = 2; i <= 7; i++)
        {
            Play("tap Pause", "tap Resume");
        }
        Assert.Equal(5, Count("(ad: interstitial)"));
    }

    /// <summary>
    /// The pause panel stops time. Play closes the panel and Exit reaches the Menu, and in both
    /// cases time runs again.
    /// </summary>
    [Fact]
    public void PauseButtonShowsItsPanel()
    {
        StartLevel(1);
        Play("tap PauseButton", "wait 1");
        Assert.True(GameObject.Find("ShowPause") != null);
        Assert.Equal(0, Time.timeScale);
        Play("tap Play");
        Assert.True(GameObject.Find("ShowPause") == null);
        Assert.Equal(1, Time.timeScale);
        Play("tap PauseButton", "tap Exit");
        Assert.Equal("Menu", SceneManager.current);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Home returns to the Menu with time running; NewGame then replaces the level's script and
    /// restarts at level 1.
    /// </summary>
    [Fact]
    public void HomeGoesToTheMenuAndNewGameStartsAtLevelOne()
    {
        StartLevel(5);
        Play("tap Pause", "tap Home");
        Assert.Equal("Menu", SceneManager.current);
        Assert.Equal(1, Time.timeScale);
        Play("tap Play");
        PlayMainScripts before = Main;
        Play("tap NewGame");
        Assert.NotSame(before, Main);
        Assert.Equal("Level 1", Main.txtLv.text);
    }

    /// <summary>
    /// A watched video prints one rewarded note and puts the timer back within 0.2 of its 100
    /// seconds.
    /// </summary>
    [Fact]
    public void WatchedVideoRunsNext()
    {
        StartLevel(1);
        Play("wait 5", "tap Video");
        Assert.Equal(1, Count("rewarded video"));
        Assert.InRange(Main.timer, 99.8f, 100);
    }
}
