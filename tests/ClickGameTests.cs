using System.Text.RegularExpressions;
using Xunit;

public class ClickGameTests
{
    static int Answer(string output)
    {
        // The output can hold earlier questions, so the last one is read; its answer is a single
        // digit.
        MatchCollection questions = Regex.Matches(output, @"\d+:\d+=(\d)");
        return int.Parse(questions[questions.Count - 1].Groups[1].Value);
    }

    [Fact]
    public void BrickDividerIsWonByAnsweringEveryDivision()
    {
        var game = new Session("BrickDivider");
        string output = game.Output;
        for (int i = 0; i < 6; i++)
        {
            Assert.DoesNotContain("GAME OVER", output);
            output = game.Do("click button" + Answer(output), "wait 0.6");
            Assert.Contains("good click", output);
        }
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void BrickDividerTakesOneLifeForEachNewWrongDigit()
    {
        var game = new Session("BrickDivider");
        // answer+1, +2 and +3 mod 10 are three digits that all differ from the answer; 8 gives 9,
        // 0 and 1.
        int wrong = (Answer(game.Output) + 1) % 10;
        int other = (wrong + 1) % 10;
        Assert.Contains("bad click", game.Do("click button" + wrong));
        Assert.DoesNotContain("bad click", game.Do("click button" + wrong));
        Assert.Contains("bad click", game.Do("click button" + other));
        // The third different wrong digit takes the last of three lives.
        string output = game.Do("click button" + (other + 1) % 10);
        Assert.Contains("GAME OVER: lost", output);
    }
}
