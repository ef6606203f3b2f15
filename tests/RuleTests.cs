/*
 * Checks single rule and display components with no game scene: HouseElementStack ordering,
 * NumberDisplay digits, Randomizer draws without repeats and LifeHUD heart hiding. The constructor
 * resets and restarts Player before each test. Sequence builds an ObjectSequence with numbered
 * child objects and a chosen shown child, which the tests use as a part's rank or a digit.
 */
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

// The stand-in's player is one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    public RuleTests()
    {
        // xUnit creates a new instance for each test, so every test starts from a reset, playing
        // Player.
        Player.Reset();
        Player.Play();
    }

    static ObjectSequence Sequence(int children, int shown)
    {
        var sequence = new GameObject("part").AddComponent<ObjectSequence>();
        for (int i = 0; i < children; i++)
        {
            new GameObject(i.ToString()).transform.parent = sequence.transform;
        }
        // The tests read the shown child index back as CurrentChildIndex.
        sequence.setCurrentChildIndex(shown);
        return sequence;
    }

    [Fact]
    public void HouseElementStackTakesOnlyAHigherRankAndIsCompleteAtFour()
    {
        var stack = new HouseElementStack();
        // An empty stack returns null both for its top and for a removal.
        Assert.Null(stack.GetTopOfStack());
        Assert.Null(stack.Remove());

        Assert.True(stack.Add(Sequence(6, 1)));
        // A part of equal rank is refused, and so is a lower one.
        Assert.False(stack.CanAdd(Sequence(6, 1)));
        Assert.False(stack.Add(Sequence(6, 0)));
        Assert.True(stack.Add(Sequence(6, 3)));
        Assert.True(stack.Has(3));
        // Remove takes the top part, rank 3, and leaves rank 1 on top.
        Assert.Equal(3u, stack.Remove().CurrentChildIndex);
        Assert.Equal(1u, stack.GetTopOfStack().CurrentChildIndex);

        Assert.True(stack.Add(Sequence(6, 2)));
        Assert.True(stack.Add(Sequence(6, 4)));
        Assert.False(stack.isComplete());
        // Ranks 1, 2 and 4 do not complete the stack; the fourth part, rank 5, does.
        Assert.True(stack.Add(Sequence(6, 5)));
        Assert.True(stack.isComplete());
    }

    [Fact]
    public void NumberDisplayHidesLeadingZerosAndShowsTheOtherDigits()
    {
        var display = new GameObject("display").AddComponent<NumberDisplay>();
        display.numberRenderer = new[] { Sequence(10, 0), Sequence(10, 0) };

        // With two digits, 7 hides the leading zero and shows 7 in the last digit.
        display.setNumber(7);
        Assert.False(display.numberRenderer[0].gameObject.activeSelf);
        Assert.True(display.numberRenderer[1].gameObject.activeSelf);
        Assert.Equal(7u, display.numberRenderer[1].CurrentChildIndex);

        // For 40 the trailing zero stays shown, because only leading zeros are hidden.
        display.setNumber(40);
        Assert.True(display.numberRenderer[0].gameObject.activeSelf);
        Assert.Equal(4u, display.numberRenderer[0].CurrentChildIndex);
        Assert.True(display.numberRenderer[1].gameObject.activeSelf);
        Assert.Equal(0u, display.numberRenderer[1].CurrentChildIndex);
        Assert.Equal(40, display.Number);
    }

    [Fact]
    public void RandomizerGivesEachValueOnceBeforeAReset()
    {
        // The range 2 to 9 is inclusive, eight values, so eight sorted draws must give exactly 2
        // through 9.
        var randomizer = new Randomizer(2, 9, false);
        var drawn = Enumerable.Range(0, 8).Select(i => randomizer.getRandom(false)).OrderBy(n => n);
        Assert.Equal(Enumerable.Range(2, 8), drawn);
        Assert.False(randomizer.randomRule.hasNumbersLeft());

        randomizer.randomRule.Reset();
        Assert.True(randomizer.randomRule.hasNumbersLeft());
        // After the reset, getLastBlock reports the value just drawn.
        int value = randomizer.getRandom(false);
        Assert.Equal(value, randomizer.randomRule.getLastBlock());
    }

    [Fact]
    public void LifeHUDCountsDownAndHidesAHeart()
    {
        var holder = new GameObject("hearts");
        // In Unity, a component added to an inactive object has its Awake deferred until
        // activation, so the hearts are assigned first.
        holder.SetActive(false);
        var hud = holder.AddComponent<LifeHUD>();
        hud.hearts = new[] { holder.AddComponent<SpriteRenderer>(), holder.AddComponent<SpriteRenderer>() };
        holder.SetActive(true);

        // With two hearts, the first loss returns 1 and hides the last heart, the second returns
        // 0, and later calls stay at 0.
        Assert.Equal(1, hud.decreaseLifes());
        Assert.False(hud.hearts[1].enabled);
        Assert.True(hud.hearts[0].enabled);
        Assert.Equal(0, hud.decreaseLifes());
        Assert.Equal(0, hud.decreaseLifes());
    }
}
