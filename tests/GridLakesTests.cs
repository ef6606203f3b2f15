/*
 * Plays GridMathCalculations and OrderTheLakes through a Session, checking Good Click and Bad
 * Click lines, lives and the GAME OVER result. For the grid game, Pick clicks a card and reads the
 * product and row from the hint it logs, and Wrong builds a cell click two columns away. The lake
 * tests click lakes in a fixed order for each round and check when relisten replays the speech.
 */
using System.Text.RegularExpressions;
using Xunit;

public class GridLakesTests
{
    /// <summary>
    /// Picks card n and reads its row and column from the hint it logs.
    /// </summary>
    static int[] Pick(Session game, int n)
    {
        // The hint gives the product first and the row second, so group 2 is the row and group 1
        // divided by it is the column; for example, product 12 on row 3 gives column 4.
        Match hint = Regex.Match(game.Do("click card" + n), @"rezultatul (\d+) de pe rindul (\d+)");
        int row = int.Parse(hint.Groups[2].Value);
        return new[] { row, int.Parse(hint.Groups[1].Value) / row };
    }

    /// <summary>
    /// A cell two columns off the card's: wrong for it and for the cards next to it in the chain.
    /// </summary>
    static string Wrong(int[] card)
    {
        // Columns up to 7 shift right by two and higher ones shift left by two: column 3 gives 5,
        // column 8 gives 6.
        return "click cell" + card[0] + "_" + (card[1] <= 7 ? card[1] + 2 : card[1] - 2);
    }

    [Fact]
    public void GridMathCalculationsIsWonByTheCellOfEveryCard()
    {
        var game = new Session("GridMathCalculations");
        game.Do("wait 1");
        string output = "";
        for (int n = 0; n < 6; n++)
        {
            // Checked before each pick, so the game must not end before all six cards are matched.
            Assert.DoesNotContain("GAME OVER", output);
            int[] card = Pick(game, n);
            output = game.Do("click cell" + card[0] + "_" + card[1]);
            Assert.Contains("Good Click", output);
        }
        // The win is reported only after a further 1.1 s wait.
        Assert.Contains("GAME OVER: won", game.Do("wait 1.1"));
    }

    [Fact]
    public void GridMathCalculationsTakesNoSecondLifeForAWrongCellUntilAnotherCardIsPicked()
    {
        var game = new Session("GridMathCalculations");
        game.Do("wait 1");
        string wrong = Wrong(Pick(game, 0));
        Assert.Contains("Bad Click", game.Do(wrong));
        // Clicking the same wrong cell again for the same card costs no second life.
        Assert.DoesNotContain("Bad Click", game.Do(wrong));
        int[] card = Pick(game, 1);
        // After another card is picked, the same cell is wrong again and costs a life; repeating
        // it is free, and a wrong cell for the new card then takes the third life.
        Assert.Contains("Bad Click", game.Do(wrong));
        Assert.DoesNotContain("GAME OVER", game.Do(wrong));
        Assert.Contains("GAME OVER: lost", game.Do(Wrong(card)));
    }

    [Fact]
    public void OrderTheLakesIsWonByThreeRoundsInOrder()
    {
        var game = new Session("OrderTheLakes");
        // Each string is the lake order for one round: three lakes are clicked, and the fourth is
        // shown 0.6 s later to check that it ranks 3.
        string[] rounds = { "0312", "1302", "2031" };
        string output = "";
        foreach (string order in rounds)
        {
            Assert.DoesNotContain("GAME OVER", output);
            output = game.Do("click lake" + order[0], "click lake" + order[1], "click lake" + order[2], "wait 0.6", "show lake" + order[3]);
            Assert.DoesNotContain("Bad Click", output);
            Assert.Matches(@"ranks \S+ \S+ shows 3", output);
            output = game.Do("wait 1.5");
        }
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void OrderTheLakesTakesOneLifeForAWrongLakeUntilTheNextGoodOne()
    {
        var game = new Session("OrderTheLakes");
        // lake1 is wrong first and costs a life, and repeating it is free; the good lake0 makes
        // lake1 cost a life again, and lake2 then takes the last life.
        Assert.Contains("Bad Click", game.Do("click lake1"));
        Assert.DoesNotContain("Bad Click", game.Do("click lake1"));
        Assert.Contains("Good Click", game.Do("click lake0"));
        Assert.Contains("Bad Click", game.Do("click lake1"));
        Assert.Contains("GAME OVER: lost", game.Do("click lake2"));
    }

    [Fact]
    public void OrderTheLakesRelistenReplaysTheSpeechOnlyOnceItHasEnded()
    {
        var game = new Session("OrderTheLakes");
        Assert.Contains("sound: speech0", game.Output);
        // While speech0 is still playing, relisten is ignored; at 3 s the speech has ended and
        // relisten replays it.
        Assert.DoesNotContain("speech", game.Do("click relisten", "wait 2", "click relisten"));
        Assert.Contains("sound: speech0", game.Do("wait 1", "click relisten"));
    }
}
