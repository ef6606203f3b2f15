/*
 * Plays DiamondsMining and EnergizeEarth through a Session. Place reads an object's x, y and
 * optional shown frame from its show line. The mining tests wait until the boy is level with a
 * gem, dig towards it with keys and check the scoreboard tallies, and the Earth tests time clicks
 * on satelite and check hits, lives and the result.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class MiningEarthTests
{
    static float[] Place(string output, string name)
    {
        // Multiline lets ^ match at every line start, so only a line beginning with the name is
        // read, not one where the name appears later.
        Match match = Regex.Match(output, "^" + name + @" \((\S+), (\S+)\)(?: shows (\d+))?", RegexOptions.Multiline);
        Assert.True(match.Success, output);
        var numbers = new float[3];
        for (int i = 0; i < 3; i++)
        {
            // A missing shows group leaves the third number at 0; the invariant culture makes the
            // dot the decimal point.
            numbers[i] = match.Groups[i + 1].Success ? float.Parse(match.Groups[i + 1].Value, CultureInfo.InvariantCulture) : 0;
        }
        return numbers;
    }

    [Fact]
    public void DiamondsMiningIsWonAfterTwoDigsAndTalliesEachGemKind()
    {
        var game = new Session("DiamondsMining");
        float[] gem = Place(game.Do("show gem"), "gem");
        // The plank lowers the boy; the dig starts level with the first gem, towards it.
        for (int i = 0; Math.Abs(Place(game.Do("wait 0.05", "show boy"), "boy")[1] - gem[1]) > 0.4f; i++)
        {
            // The loop polls every 0.05 s until the boy's y is within 0.4 of the gem's, and fails
            // after 100 polls, which is 5 s.
            Assert.True(i < 100);
        }
        // D digs right when the gem's x is above 0, and A digs left otherwise.
        string output = game.Do(gem[0] > 0 ? "key D" : "key A", "wait 5.5", "show scoreBoard");
        // The gem's frame number picks its counter on the scoreboard, and that counter must show
        // 1.
        Assert.Matches("count" + gem[2] + @"units \S+, \S+\) shows 1", output);
        int tally = 0;
        foreach (Match count in Regex.Matches(output, @"units \S+, \S+\) shows (\d)"))
        {
            tally += int.Parse(count.Groups[1].Value);
        }
        // The digits of all counters must add up to the number of goodFX sounds.
        Assert.Equal(Regex.Matches(output, "sound: goodFX").Count, tally);

        // RightArrow after the dig has ended plays no clickFX.
        Assert.DoesNotContain("clickFX", game.Do("key RightArrow", "wait 0.5"));
        game.Do("click nextLevel", "key LeftArrow", "wait 5.5");
        Assert.Contains("no active object named nextLevel", game.Do("show nextLevel"));
        Assert.Contains("GAME OVER: won", game.Do("wait 3"));
    }

    [Fact]
    public void MappedKeysDigOnceAndSteerUndergroundOnly()
    {
        var game = new Session("DiamondsMining");
        // A digs left (the boy faces left) and the side keys after it start no second dig.
        string output = game.Do("key A", "key D", "key RightArrow", "key LeftArrow", "wait 0.5", "show boy");
        // An x below -0.5 after 0.5 s shows that A dug left, and the scale of -1 shows that the
        // boy faces left.
        Assert.True(Place(output, "boy")[0] < -0.5f);
        Assert.Contains("scale (-1.00, 1.00)", output);
        // At the surface W is refused; S tilts the dig down; underground each W tilts it up.
        Assert.DoesNotContain("turned", game.Do("key W", "wait 0.3", "show boy"));
        // S tilts the dig by 15 degrees; two W presses later leave it at 345, since 15 minus 30
        // wraps to 345.
        Assert.Contains("turned 15 ", game.Do("key S", "wait 0.3", "show boy"));
        Assert.Contains("turned 345 ", game.Do("wait 1.5", "key W", "wait 0.3", "key W", "wait 0.3", "show boy"));
    }

    [Fact]
    public void EnergizeEarthIsWonByTheLaserOnTheDishInTwoPasses()
    {
        var game = new Session("EnergizeEarth");
        // Clicks come at 5 s and 6.8 s and the run waits until 29.3 s; the third click, followed
        // by 1.5 s, ends in the win with no hit.
        string output = game.Do("wait 5", "click satelite", "wait 1.8", "click satelite", "wait 22.5");
        Assert.DoesNotContain("GAME OVER", output);
        output += game.Do("click satelite", "wait 1.5");
        Assert.DoesNotContain("Hit", output);
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void EnergizeEarthLosesALifeAHitOnEarthOrCloudAndTurnsTheLaserOff()
    {
        var game = new Session("EnergizeEarth");
        Assert.Contains("Earth Hit", game.Do("click satelite", "wait 1"));
        string output = game.Do("wait 1", "show lifeHUD");
        Assert.DoesNotContain("Hit", output);
        // Exactly one hidden heart after the Earth hit, and no further hit a second later, show
        // that the laser turned off.
        Assert.Single(Regex.Matches(output, "hidden"));
        // The cloud hit takes the second life, and one more click takes the last.
        Assert.Contains("Cloud Hit", game.Do("wait 12.5", "click satelite", "wait 1"));
        Assert.Contains("GAME OVER: lost", game.Do("click satelite", "wait 0.2"));
    }
}
