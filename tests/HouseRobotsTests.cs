using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class HouseRobotsTests
{
    static readonly CultureInfo C = CultureInfo.InvariantCulture;
    Session game;
    string log = "";

    string Do(params string[] commands)
    {
        string output = game.Do(commands);
        log += output;
        return output;
    }

    // The stack at the place a show line gives, or 6 in the middle (the new part).
    static int Place(Match m)
    {
        double x = double.Parse(m.Groups[1].Value, C), y = double.Parse(m.Groups[2].Value, C);
        return x * x + y * y < 1 ? 6 : ((int)Math.Round(Math.Atan2(y, x) * 3 / Math.PI) + 6) % 6;
    }

    // The ranks on each stack, bottom first, and at 6 the new part's.
    List<int>[] Stacks()
    {
        var stacks = Enumerable.Range(0, 7).Select(i => new List<int>()).ToArray();
        foreach (Match m in Regex.Matches(game.Do("show houseElement"), @"houseElement \(([-\d.]+), ([-\d.]+)\) shows (\d)"))
        {
            stacks[Place(m)].Add(int.Parse(m.Groups[3].Value));
        }
        stacks.ToList().ForEach(s => s.Sort());
        return stacks;
    }

    int Picked()
    {
        return Place(Regex.Match(game.Do("show arrow"), @"tip \(([-\d.]+), ([-\d.]+)\)"));
    }

    static int Top(List<int> stack)
    {
        return stack.Count == 0 ? -1 : stack[stack.Count - 1];
    }

    static int Highest(List<int>[] stacks)
    {
        return Enumerable.Range(0, 6).OrderBy(s => -Top(stacks[s])).First();
    }

    // Moves the top of stack a onto a full house if one takes it, else onto the highest lower
    // top; with tighter, only if that fits closer than the part under it.
    bool Move(List<int>[] stacks, int a, bool tighter)
    {
        int to = Enumerable.Range(0, 6).Where(b => b != a && Top(stacks[b]) < Top(stacks[a]))
            .OrderBy(b => stacks[b].Count != 3).ThenBy(b => -Top(stacks[b])).DefaultIfEmpty(-1).First();
        int under = stacks[a].Count > 1 ? stacks[a][stacks[a].Count - 2] : -1;
        if (to < 0 || log.Contains("GAME OVER") || tighter && stacks[to].Count != 3 && Top(stacks[to]) <= under)
        {
            return false;
        }
        Assert.Contains("good move", Do("click stack" + a, "click stack" + to, "wait 0.6"));
        return true;
    }

    [Fact]
    public void HouseBuilderIsWonByStackingEachPartOnALowerRank()
    {
        game = new Session("HouseBuilderWheelOfFortune");
        double spent = 0;
        for (int turn = 0; turn < 60 && !log.Contains("GAME OVER"); turn++)
        {
            // After the spin, room on the picked stack; while the next spins, tighter fits.
            Do("wait " + Math.Max(0.1, 5.1 - spent).ToString(C));
            int picked = Picked();
            List<int>[] stacks;
            while (Top((stacks = Stacks())[picked]) >= Top(stacks[6]) && Move(stacks, picked, false))
            {
            }
            Do("click mainStack", "wait 0.6");
            for (spent = 0; spent < 4 && Enumerable.Range(0, 6).Any(a => Move(Stacks(), a, true)); spent += 0.62)
            {
            }
        }
        Assert.Contains("GAME OVER: won", log);
    }

    // A new game once the timer has dropped two parts, and the move of the lower top onto the
    // highest, which the stacks refuse.
    string[] RefusedMove()
    {
        game = new Session("HouseBuilderWheelOfFortune");
        game.DoUntil("good move", 30, "wait 0.5");
        game.DoUntil("good move", 30, "wait 0.5");
        var stacks = Stacks();
        int high = Highest(stacks);
        int low = Enumerable.Range(0, 6).First(s => s != high && stacks[s].Count > 0);
        return new[] { "click stack" + low, "click stack" + high };
    }

    [Fact]
    public void HouseBuilderTakesALifeForATopMovedOntoALowerRankOrAPartBrokenAndIsLost()
    {
        string[] refused = RefusedMove();
        var stacks = Stacks();
        for (int life = 2; life > 0; life--)
        {
            string output = Do(refused.Append("show heart" + life).ToArray());
            Assert.Contains("Bad click", output);
            Assert.Contains("heart" + life + " (" + life + ".00, 0.00) hidden", output);
            Assert.Equal(stacks, Stacks());
        }
        // The wheel sends a part onto a top not lower than it, moved there when need be.
        for (int turn = 0; turn < 20 && !log.Contains("bad move"); turn++)
        {
            Do("wait 5.1");
            int picked = Picked();
            stacks = Stacks();
            int high = Highest(stacks);
            if (Top(stacks[picked]) < Top(stacks[6]) && Top(stacks[high]) >= Top(stacks[6]))
            {
                Do("click stack" + high, "click stack" + picked, "wait 0.6");
            }
            Do("click mainStack", "wait 0.6");
        }
        Assert.Contains("bad move", log);
        Assert.Contains("GAME OVER: lost", log);
    }

    [Fact]
    public void HouseBuilderLostByARefusedMoveDropsNoPartAfterwards()
    {
        string[] refused = RefusedMove();
        Assert.Contains("GAME OVER: lost", Do(refused.Concat(refused).Concat(refused).ToArray()));
        // The wheel was spinning: neither it nor the timer goes on to drop the new part.
        Assert.Equal("", game.Run(15));
    }

    [Fact]
    public void ShootRobotsIsWonByClickingEveryWalkingRobot()
    {
        game = new Session("ShootRobotsInLabyrinth");
        Assert.Contains("cursor: crosshair", game.Output);
        Assert.Contains("cursor: default", Do("enter xButton"));
        Assert.Contains("cursor: crosshair", Do("exit xButton"));
        Assert.Matches(@"body \(7\.00, [\d.]+\) shows 1", Do("wait 2.5", "show robot0"));
        Assert.Contains("scale (-1.00, 1.00) shows 0", Do("wait 2", "show robot0"));
        for (int i = 0; i < 3; i++)
        {
            Assert.DoesNotContain("GAME OVER", log);
            string output = Do("click robot" + i, "show robot" + i, "show poof");
            Assert.Contains("no active object named robot" + i, output);
            Assert.Contains("poof (", output);
        }
        Assert.Matches(@"cursor: default\s+END GAME GOOD\s+GAME OVER: won", Do("wait 1.1"));
    }

    [Fact]
    public void ShootRobotsCameraFollowsThePointerWithinItsBox()
    {
        game = new Session("ShootRobotsInLabyrinth");
        Assert.Contains("MainCamera (5.00, 4.00)", Do("mouse 5 4", "wait 6", "show MainCamera"));
        Assert.Contains("MainCamera (19.23, 10.77)", Do("mouse 40 30", "wait 6", "show MainCamera"));
        Assert.Contains("MainCamera (0.00, 0.00)", Do("mouse -40 -30", "wait 6", "show MainCamera"));
    }
}
