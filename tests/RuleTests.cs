/*
 * Checks the matching rules the jobs rest on: which pairs join and with how many lines, and that
 * blocked pairs and wasted taps leave the board as it was.
 */
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
    /// <summary>
    /// The first tile in the layout is tapped first. Lines count a path's segments: 1 for a
    /// straight path, 2 for one turn, or 3 for going around the blocker at (1,3) through row 0.
    /// </summary>
    [Theory]
    [InlineData("3,2:1 3,5:1", "3 5", 1)]
    [InlineData("2,3:1 5,3:1 6,4:2 6,5:2", "5 3", 1)]
    [InlineData("2,2:1 4,5:1", "4 5", 2)]
    [InlineData("1,2:1 1,3:2 1,4:1 2,2:3 2,3:2 2,4:3", "1 4", 3)]
    public void PathOfAtMostTwoTurnsJoins(string layout, string second, int lines)
    {
        StartLevel(1, layout);
        Play("tap " + layout.Split(',', ':')[0] + " " + layout.Split(',', ':')[1], "tap " + second);
        Assert.Equal(lines, Lines);
        Play("wait 1");
        Assert.DoesNotContain(":1", Layout);
    }

    [Fact]
    public void BlockedPairIsDeselected()
    {
        StartLevel(1, "3,3:1 3,4:2 4,3:2 4,4:1");
        Play("tap 3 3", "tap 4 4", "wait 1");
        Assert.Equal("3,3:1 3,4:2 4,3:2 4,4:1", Layout);
        Assert.Empty(Marked);
        Assert.Equal(0, Lines);
    }

    /// <summary>
    /// With no hints or shuffles left, those taps do nothing. A second tap on a tile keeps it
    /// marked, and a tile of another kind takes over the mark.
    /// </summary>
    [Fact]
    public void HarmlessMistakesChangeNothing()
    {
        StartLevel(1, "2,2:1 2,3:2 4,4:1 5,5:2");
        GameManager.instance.numHint = 0;
        Play("tap Hint", "tap Shuffle", "tap 2 2", "tap 2 2");
        Assert.Equal((0, 0), (GameManager.instance.numHint, GameManager.instance.numRandom));
        Assert.Equal("2,2:1 2,3:2 4,4:1 5,5:2", Layout);
        Assert.Equal(new[] { "2,2" }, Marked.ConvertAll(t => t.ChiSoHang + "," + t.ChiSoCot));
        Play("tap 2 3");
        Assert.Equal(new[] { "2,3" }, Marked.ConvertAll(t => t.ChiSoHang + "," + t.ChiSoCot));
        Play("tap 5 5", "wait 1");
        GameManager.instance.numHint = 1;
        Play("tap Hint");
        Assert.Equal("2,2:1 4,4:1", Layout);
        Assert.Empty(Marked);
    }
}
