/*
 * Plays CameleonLakeCleaner through a Session. Litter reads the names of the six litter slots,
 * written as kind_slot, and the tests click a bin and then a litter item, checking for Good click
 * or Bad click, the sound played and the end of the game.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LakeCleanerTests
{
    static readonly string[] kinds = { "plastic", "paper", "glass", "food" };

    /// <summary>
    /// The litter of the six slots, as kind_slot, read with show.
    /// </summary>
    static string[] Litter(Session game)
    {
        string shown = game.Do(Enumerable.Range(0, 6).Select(i => "show trash" + i).ToArray());
        // The pattern keeps a word, an underscore and one digit just before an opening
        // parenthesis, so only names like glass_2 are taken.
        return Regex.Matches(shown, @"(\w+_\d) \(").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
    }

    static string Kind(string litter)
    {
        // The kind is the text before the first underscore, so glass_2 gives glass.
        return litter.Split('_')[0];
    }

    static string OtherBin(string litter)
    {
        // This picks the first kind in the list that differs from the litter's: plastic litter
        // gets paperBin, and any other kind gets plasticBin.
        return kinds.First(k => k != Kind(litter)) + "Bin";
    }

    [Fact]
    public void CameleonLakeCleanerIsWonByBinningOrEatingAllLitter()
    {
        var game = new Session("CameleonLakeCleaner");
        string[] litter = Litter(game);
        Assert.Equal(6, litter.Length);
        string output = "";
        foreach (string name in litter)
        {
            Assert.DoesNotContain("GAME OVER", output);
            // The 2.5 s wait after each bin and litter click lets the item be cleared before the
            // next check.
            output = game.Do("click " + Kind(name) + "Bin", "click " + name, "wait 2.5");
            Assert.Contains("Good click", output);
            // Food is eaten rather than binned, so it plays eatFX, while the other kinds play
            // goodFX.
            Assert.Contains(Kind(name) == "food" ? "sound: eatFX" : "sound: goodFX", output);
            Assert.DoesNotContain(name + " (", game.Do("show " + name));
        }
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void CameleonLakeCleanerIsLostByThreeWrongLitter()
    {
        var game = new Session("CameleonLakeCleaner");
        string name = Litter(game)[0];
        string output = "";
        for (int i = 0; i < 3; i++)
        {
            Assert.DoesNotContain("GAME OVER", output);
            // The same item goes to a wrong bin three times, and each attempt must log Bad click.
            output = game.Do("click " + OtherBin(name), "click " + name);
            Assert.Contains("Bad click", output);
        }
        Assert.Contains("GAME OVER: lost", output);
    }

    [Fact]
    public void LitterCountsOnlyWhileABinIsPicked()
    {
        var game = new Session("CameleonLakeCleaner");
        string name = Litter(game)[0];
        // With no bin picked, clicking litter produces no output at all.
        Assert.Equal("", game.Do("click " + name, "wait 1"));
        Assert.Contains("Bad click", game.Do("click " + OtherBin(name), "click " + name));
        // The wrong litter cleared the pick: the chameleon is back in pose 0 and clicks do nothing.
        Assert.Contains("cameleon (0.00, -2.00) shows 0", game.Do("show cameleon"));
        Assert.Equal("", game.Do("click " + name, "wait 1"));
        Assert.Contains("Good click", game.Do("click " + Kind(name) + "Bin", "click " + name));
    }
}
