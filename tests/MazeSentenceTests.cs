/*
 * Plays LabirintManager and OrderSentences through a Session. The maze tests click the door listed
 * in goodDoors for each maze and check the lit map, while the sentence tests use WrongWords to
 * find the marked words in the show output and click them. They also check that each wrong word
 * counts once and that each right word clicked costs a life.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MazeSentenceTests
{
    /// <summary>
    /// Index i is the maze showing frame i, and the value is the door that solves it: door2, then
    /// door0, then door1.
    /// </summary>
    static readonly int[] goodDoors = { 2, 0, 1 };

    [Fact]
    public void LabirintManagerIsWonThroughTheGoodDoorOfEveryMaze()
    {
        var game = new Session("LabirintManager");
        string output = "";
        for (int i = 0; i < goodDoors.Length; i++)
        {
            Assert.Contains("shows " + i, game.Do("show labirint"));
            Assert.Contains("Good Click", game.Do("click door" + goodDoors[i]));
            // 1.2 s after the good door, four lit sprites show and the game is not over yet; 0.8 s
            // more brings the next maze or the win.
            output = game.Do("wait 1.2", "show mapLight");
            Assert.Equal(4, Regex.Matches(output, "sprite lightOn").Count);
            Assert.DoesNotContain("GAME OVER", output);
            output = game.Do("wait 0.8");
        }
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void LabirintManagerTakesOneLifeForEachNewWrongDoorUntilLost()
    {
        var game = new Session("LabirintManager");
        Assert.Contains("Bad Click", game.Do("click door0"));
        // A second click on the same wrong door costs nothing.
        Assert.DoesNotContain("Bad Click", game.Do("click door0"));
        Assert.Contains("Good Click", game.Do("click door2"));
        // No door takes a click while the map lights up.
        Assert.DoesNotContain("Bad Click", game.Do("click door1", "wait 2"));
        Assert.Contains("Bad Click", game.Do("click door1"));
        Assert.Contains("GAME OVER: lost", game.Do("click door2"));
    }

    static string[] WrongWords(string shown)
    {
        // A word counts as wrong when its s-digit-w-digit name is followed by the wrong sprite or
        // alpha 0.0; the dot does not cross line ends, so the mark must be on the word's own line.
        return Regex.Matches(shown, @"(s\dw\d) .*(sprite wrong|alpha 0\.0)").Select(m => m.Groups[1].Value).ToArray();
    }

    [Fact]
    public void OrderSentencesIsWonByFixingEveryWrongWord()
    {
        var game = new Session("OrderSentences");
        string output = game.Do("wait 0.1");
        for (int i = 0; i < 4; i++)
        {
            Assert.DoesNotContain("GAME OVER", output);
            string[] wrong = WrongWords(game.Do("show sentences"));
            // Each sentence i has exactly two wrong words, and both names begin with s followed by
            // i.
            Assert.Equal(2, wrong.Length);
            Assert.All(wrong, word => Assert.StartsWith("s" + i, word));
            foreach (var word in wrong)
            {
                Assert.Contains("Good Click", game.Do("click " + word));
            }
            // After the fixes the sentence shows no wrong word, and one more second moves on to
            // the next sentence.
            Assert.Empty(WrongWords(game.Do("wait 0.1", "show sentence" + i)));
            output = game.Do("wait 1");
        }
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void OrderSentencesTakesEachClickedWordOnceAndALifeForEachRightWord()
    {
        var game = new Session("OrderSentences");
        string shown = game.Do("wait 0.1", "show sentence0");
        string[] wrong = WrongWords(shown);
        // The right words are every s0w name in the output minus the wrong ones; at least three
        // are needed below.
        string[] right = Regex.Matches(shown, @"s0w\d").Select(m => m.Value).Except(wrong).ToArray();
        Assert.Contains("Good Click", game.Do("click " + wrong[0]));
        Assert.DoesNotContain("Good Click", game.Do("click " + wrong[0]));
        Assert.Contains("bad click", game.Do("click " + right[0]));
        Assert.DoesNotContain("bad click", game.Do("click " + right[0]));
        Assert.Contains("bad click", game.Do("click " + right[1]));
        // Three distinct right words cost three lives, while repeated clicks on either kind of
        // word count for nothing.
        Assert.Contains("GAME OVER: lost", game.Do("click " + right[2]));
    }
}
