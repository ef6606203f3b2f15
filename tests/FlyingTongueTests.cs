/*
 * Drives the CameleonFlying and TongueController games through a Session with scripted clicks,
 * presses on Leon and waits, then checks the text each Do call returns for sounds, hits and the
 * GAME OVER line. Count tallies literal occurrences in that text, and Catch repeats one press,
 * hold and release of Leon. Each test builds its own Session, so no game state carries from one
 * test to the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class FlyingTongueTests
{
    static int Count(string output, string text)
    {
        // Escaping makes the text match literally, so parentheses or dots in it are not read as
        // pattern; matches are counted without overlap.
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    [Fact]
    public void CameleonFlyingIsWonByEatingEveryMosquitoUntilTimeIsUp()
    {
        var game = new Session("CameleonFlying");
        string output = "";
        // The loop stops as soon as GAME OVER appears, so no click is sent after the end; 45
        // rounds of half a second allow at most 22.5 s of play.
        for (int i = 0; i < 45 && !output.Contains("GAME OVER"); i++)
        {
            output += game.Do("click mosquito", "wait 0.5");
        }
        Assert.Contains("GAME OVER: won", output);
        // Exactly nine goodFX sounds are expected over the whole run, one per mosquito eaten.
        Assert.Equal(9, Count(output, "sound: goodFX"));
        Assert.DoesNotContain("Bad hit", output);
    }

    [Fact]
    public void CameleonFlyingIsLostWhenThreeMosquitoesReachTheRobot()
    {
        var game = new Session("CameleonFlying");
        // With no click at all, twelve seconds is long enough for three mosquitoes to reach the
        // robot and end the game.
        string output = game.Do("wait 12");
        Assert.Equal(3, Count(output, "Bad hit"));
        Assert.Contains("GAME OVER: lost", output);
    }

    [Fact]
    public void CameleonFlyingPlaysNothingAfterItIsLost()
    {
        var game = new Session("CameleonFlying");
        Assert.EndsWith("GAME OVER: lost" + System.Environment.NewLine, game.Do("wait 12"));
        // Once the game is lost, neither time passing nor a click produces any output.
        Assert.Equal("", game.Do("wait 11", "click mosquito"));
    }

    [Fact]
    public void CameleonFlyingMosquitoCaughtJustBeforeTheRobotCostsNoLife()
    {
        // The first mosquito is past the chameleon at 5.2 s and reaches the robot at 5.4 s.
        var game = new Session("CameleonFlying");
        game.Do("wait 5.2");
        string output = game.Do("click mosquito", "wait 1.5", "show lifeHUD");
        Assert.Contains("sound: goodFX", output);
        Assert.DoesNotContain("Bad hit", output);
        // No hidden heart in the lifeHUD lines means no life was taken.
        Assert.DoesNotContain("hidden", output);
    }

    /// <summary>
    /// Holds Leon down until the tongue has caught the nearest fruit and brought it back.
    /// </summary>
    static string Catch(Session game, int times)
    {
        string output = "";
        for (int i = 0; i < times; i++)
        {
            // Each catch holds Leon down for 1.1 s before release; the tests rely on this being
            // enough for the tongue to reach the nearest fruit and bring it back.
            output += game.Do("down Leon", "wait 1.1", "up Leon");
        }
        return output;
    }

    [Fact]
    public void TongueControllerIsWonByTenFruitsCaughtWhileNoCuePlays()
    {
        // Cues play from 6 s to 11 s at most and from 18 s: five catches before, five between.
        var game = new Session("TongueController");
        // Five catches take 5.5 s and end before the 6 s cue; waiting 6.5 s reaches 12 s, past the
        // latest cue end of 11 s; the next five end at 17.5 s, before the 18 s cue.
        string output = Catch(game, 5) + game.Do("wait 6.5") + Catch(game, 5) + game.Do("wait 1.2");
        Assert.Equal(10, Count(output, "sound: goodFX"));
        Assert.DoesNotContain("You are seen", output);
        Assert.DoesNotContain("badFX", output);
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void TongueControllerNeverPlaysOneCueTwiceInARow()
    {
        // A cue starts at 6 s and every 12 s after; each is read 1 s in.
        var game = new Session("TongueController");
        game.Do("wait 1");
        var cues = new List<string>();
        for (int i = 0; i < 32; i++)
        {
            // Starting 1 s in, each 6 s wait reads a cue at 7 s, 19 s, 31 s and so on, one second
            // after it starts, and the second 6 s wait keeps the 12 s period.
            string shown = game.Do("wait 6", "show Ada", "show Urs");
            // Ada is recognised by showing frame 1 and the bear by Urs standing at x 9.00;
            // anything else is taken as the owl.
            cues.Add(shown.Contains("shows 1") ? "Ada" : shown.Contains("Urs (9.00") ? "bear" : "owl");
            game.Do("wait 6");
        }
        // All three cues must appear across the 32 reads, and neighbouring reads must differ.
        Assert.Equal(3, cues.Distinct().Count());
        for (int i = 1; i < cues.Count; i++)
        {
            Assert.NotEqual(cues[i - 1], cues[i]);
        }
    }

    [Fact]
    public void TongueControllerCatchWhileACuePlaysCostsALifeButTheFruitIsEaten()
    {
        var game = new Session("TongueController");
        game.Do("wait 6");
        string output = Catch(game, 1) + game.Do("show barr");
        Assert.Contains("You are seen", output);
        Assert.Contains("sound: goodFX", output);
        Assert.Contains("scale (0.10, 1.00)", output);
        // Two more catches end by 9.3 s, while the test expects the cue to be still playing, so
        // they cost the last two lives and end the game.
        output = Catch(game, 2);
        Assert.Equal(2, Count(output, "You are seen"));
        Assert.Contains("GAME OVER: lost", output);
    }
}
