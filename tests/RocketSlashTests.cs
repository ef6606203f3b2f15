using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class RocketSlashTests
{
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static float X(Session game, string name)
    {
        return Number(Regex.Match(game.Do("show " + name), "^" + name + @" \((-?[\d.]+)", RegexOptions.Multiline).Groups[1].Value);
    }

    /// <summary>
    /// Waits until the rocket is turned that far (planets turn 90 degrees a second; 270 points
    /// right, at the next planet), launches it, then plays the commands after.
    /// </summary>
    static string Launch(Session game, float angle, bool clockwise, params string[] after)
    {
        Group turned = Regex.Match(game.Do("show rocket"), @"^rocket \S+ \S+( turned (\d+))?", RegexOptions.Multiline).Groups[2];
        float now = turned.Success ? Number(turned.Value) : 0;
        float degrees = ((clockwise ? now - angle : angle - now) % 360 + 360) % 360;
        game.Do("wait " + (degrees / 90).ToString(CultureInfo.InvariantCulture), "key Space");
        return game.Do(after.Length > 0 ? after : new[] { "wait 1.5" });
    }

    [Fact]
    public void JumpOnPlanetsIsWonByLaunchingAtEachNextPlanet()
    {
        var game = new Session("JumpOnPlanetsLevelmanager");
        Assert.DoesNotContain("ROCKET", Launch(game, 270, false));
        // Nose up from planet1: the top wall takes a life and puts the rocket back on planet1.
        Assert.Contains("ROCKET OUT OF SCREEN", Launch(game, 0, false));
        Assert.InRange(X(game, "rocket"), 5.6f, 8.4f);
        Assert.Contains("hidden", game.Do("show lifeHUD"));
        Assert.Contains("goodFX", Launch(game, 270, false, "wait 2"));
        // Level 2 refilled the hearts; its first planet turns clockwise.
        Assert.DoesNotContain("hidden", game.Do("show lifeHUD"));
        Assert.DoesNotContain("ROCKET", Launch(game, 270, true));
        Assert.Contains("GAME OVER: won", Launch(game, 270, false, "wait 3"));
    }

    [Fact]
    public void JumpOnPlanetsIsLostAtTheThirdWall()
    {
        var game = new Session("JumpOnPlanetsLevelmanager");
        // The nose points up, then left, then down: three walls; a click anywhere launches too.
        Assert.Contains("ROCKET OUT OF SCREEN", game.Do("key Space", "wait 1"));
        string output = game.Do("click wallTop", "wait 1");
        Assert.Contains("badFX", output);
        Assert.DoesNotContain("GAME OVER", output);
        Assert.Contains("GAME OVER: lost", game.Do("key Space", "wait 1"));
    }

    [Fact]
    public void JumpOnPlanetsCameraFollowsTheRocketForwardOnly()
    {
        var game = new Session("JumpOnPlanetsLevelmanager");
        Launch(game, 90, false, "wait 0.1");
        Assert.True(X(game, "rocket") < -2);
        Assert.Equal(0f, X(game, "camera"));
        game.Do("wait 1");
        Launch(game, 270, false, "wait 0.15");
        float rocket = X(game, "rocket");
        Assert.True(rocket > 2);
        Assert.Equal(rocket, X(game, "camera"), 1);
    }

    /// <summary>
    /// A drag between two bodies of neighbouring rows at most a column apart (so the line meets
    /// no third body), like or unlike, aimed where they are when the drag ends; null if none.
    /// </summary>
    static string Slash(Session game, bool like)
    {
        var bodies = Regex.Matches(game.Do("show square", "show circle", "show triangle"), @"^(\w+) \((-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline)
            .Select(m => new { kind = m.Groups[1].Value, x = Number(m.Groups[2].Value), y = Number(m.Groups[3].Value) })
            .Select(b => new { b.kind, x = b.x + (b.y > 0 ? 0.275f : -0.275f), b.y }).Where(b => Math.Abs(b.x) < 10).ToList();
        foreach (var a in bodies)
        {
            foreach (var b in bodies.Where(b => Math.Abs(b.y - a.y - 1.5f) < 0.01f && Math.Abs(b.x - a.x) <= 3 && (a.kind == b.kind) == like))
            {
                return string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", a.x, a.y, b.x, b.y);
            }
        }
        return null;
    }

    [Fact]
    public void SlashIsWonByTwentySlashesThroughLikeBodies()
    {
        var game = new Session("Slash");
        game.Do("wait 8");
        string output = "";
        for (int i = 0; i < 200 && !output.Contains("GAME OVER"); i++)
        {
            output += game.Do(Slash(game, true) ?? "wait 1");
        }
        Assert.Equal(20, Regex.Matches(output, "goodFX").Count);
        Assert.DoesNotContain("badFX", output);
        Assert.Contains("GAME OVER: won", output);
    }

    [Fact]
    public void SlashIsLostByThreeSlashesThroughUnlikeBodies()
    {
        var game = new Session("Slash");
        game.Do("wait 8");
        string output = "";
        for (int i = 0; i < 3; i++)
        {
            Assert.DoesNotContain("GAME OVER", output);
            output = game.Do(Slash(game, false));
            Assert.Contains("badFX", output);
        }
        Assert.Contains("GAME OVER: lost", output);
    }

    [Fact]
    public void SlashCostsNothingThroughOneBodyOrNoneAndRemovesALikePair()
    {
        var game = new Session("Slash");
        game.Do("wait 8");
        float x = Number(Regex.Match(game.Do("show square", "show circle", "show triangle"), @"\((-?[\d.]+), 2\.25\)").Groups[1].Value) + 0.275f;
        string output = game.Do("drag -9 4 9 4", string.Format(CultureInfo.InvariantCulture, "drag {0} 2.25 {0} 4", x));
        Assert.DoesNotContain("FX", output.Replace("slashFX", ""));
        Assert.DoesNotContain("hidden", game.Do("show lifeHUD"));
        string drag = Slash(game, true);
        Assert.Contains("goodFX", game.Do(drag));
        // Both are gone: the same slash again finds no pair.
        Assert.DoesNotContain("FX", game.Do(drag).Replace("slashFX", ""));
    }
}
