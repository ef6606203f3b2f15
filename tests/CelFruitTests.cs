using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class CelFruitTests
{
    [Fact]
    public void CelMaiPenibilJocIsWonWithTheFirstButtonOnFourLakesThenTheSecond()
    {
        var game = new Session("CelMaiPenibilJoc");
        for (int lake = 0; lake < 4; lake++)
        {
            // Lake n shows frame n, and the first button is right for lakes 0 to 3.
            Assert.Contains("shows " + lake, game.Do("show lakeImage"));
            Assert.Contains("good click", game.Do("click stupidButton1", "wait 0.6"));
        }
        // On the fifth lake the first button turns wrong, and only the second one wins.
        Assert.Contains("shows 4", game.Do("show lakeImage"));
        Assert.Contains("bad click", game.Do("click stupidButton1"));
        string output = game.Do("click stupidButton2");
        // The win is logged only after the 0.6 s wait, not at the click itself.
        Assert.DoesNotContain("GAME OVER", output);
        Assert.Contains("GAME OVER: won", game.Do("wait 0.6"));
    }

    [Fact]
    public void CelMaiPenibilJocTakesOneLifePerLakeAndIsLost()
    {
        var game = new Session("CelMaiPenibilJoc");
        for (int lake = 0; lake < 2; lake++)
        {
            // Two wrong clicks on one lake log a single bad click, so each lake costs at most one
            // life.
            string wrong = game.Do("click stupidButton2", "click stupidButton2");
            Assert.Single(Regex.Matches(wrong, "bad click"));
            game.Do("click stupidButton1", "wait 0.6");
        }
        // Two lakes have taken two lives, so the first wrong click on the third lake ends the
        // game.
        Assert.Contains("GAME OVER: lost", game.Do("click stupidButton2"));
    }

    /// <summary>
    /// Clicks each column up to the sum of the shown fruit variants (typeTxV) of its type.
    /// </summary>
    static string[] SetTotals(string level)
    {
        var totals = new double[8];
        // T is the single-digit column and V the shown count; "type3x2 (" and "type3x1 (" give
        // three clicks on up3.
        foreach (Match fruit in Regex.Matches(level, @"type(\d)x([\d.]+) \("))
        {
            totals[int.Parse(fruit.Groups[1].Value)] += double.Parse(fruit.Groups[2].Value, CultureInfo.InvariantCulture);
        }
        // At least one fruit must be read, so a changed level text fails here and not at the
        // check.
        Assert.Contains(totals, total => total > 0);
        // The cast truncates a fractional total, so 2.5 gives two clicks.
        return Enumerable.Range(0, 8).SelectMany(i => Enumerable.Repeat("click up" + i, (int)totals[i])).ToArray();
    }

    [Fact]
    public void FruitCounterGameIsWonWithEveryLevelsFruitTotals()
    {
        var game = new Session("FruitCounterGame");
        string output = "";
        for (int level = 0; level < 2; level++)
        {
            Assert.DoesNotContain("GAME OVER", output);
            game.Do(SetTotals(game.Do("show level" + level)));
            Assert.Contains("good click", game.Do("click check"));
            output = game.Do("wait 0.6");
        }
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void FruitCounterColumnsStayWithin0To9AndARepeatedWrongTotalCostsNoLife()
    {
        var game = new Session("FruitCounterGame");
        // down0 at 0 stays 0, and the all-zero totals are a bad click.
        Assert.Matches(@"\[0, 0, 0, 0, 0, 0, 0, 0\]\r?\nBad click", game.Do("click down0", "click check"));
        Assert.DoesNotContain("Bad click", game.Do("click check"));
        // Eleven clicks leave the column at 9, its upper bound.
        game.Do(Enumerable.Repeat("click up0", 11).ToArray());
        Assert.Matches(@"\[9, 0, 0, 0, 0, 0, 0, 0\]\r?\nBad click", game.Do("click check"));
        // A third, different wrong total takes the last life.
        Assert.Contains("GAME OVER: lost", game.Do("click up1", "click check"));
    }
}
