/*
 * Builds the BrickDivider scene on one object that carries the BrickDivider script, its sound
 * clips and lives. Display makes every number: the top display and the three question numbers
 * under questionHolder at x -3, 0 and 3.
 */
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// BrickDivider: the question with its three numbers dividend, divisor and answer, the number
/// topDisplay, digit buttons button0 to button9, the building sites 2 to 9 and the building
/// material.
/// </summary>
public static class BrickDividerScene
{
    public static void Build()
    {
        GameObject script = Kit.Obj("BrickDivider");
        var game = script.AddComponent<BrickDivider>();
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        game.lifeHUD = Kit.Lives();
        game.topDisplay = Display("topDisplay", null, 2, 0, 3);
        game.questionHolder = Kit.Obj("questionHolder", null, 0, 6.88f);
        game.bottomNumbers = new[]
        {
            Display("dividend", game.questionHolder, 2, -3, 0),
            Display("divisor", game.questionHolder, 1, 0, 0),
            Display("answer", game.questionHolder, 1, 3, 0),
        };
        game.numberButtons = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // i - 4.5 places button0 at x -4.5 and button9 at 4.5, one unit apart.
            game.numberButtons[i] = Kit.Button("button" + i, null, i - 4.5f, -4);
        }
        game.santiers = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Names are offset by two, so santiers[0] is "2" and santiers[7] is "9".
            game.santiers[i] = Kit.Art((i + 2).ToString(), null, 0, -2).gameObject;
        }
        game.buildingMaterial = Kit.Sequence("buildingMaterial", null, 9, "material", 0, 0, -1);
        game.goodEffectPrefab = Kit.Effect("stars", 0.5f);
    }

    static NumberDisplay Display(string name, GameObject parent, int digits, float x, float y)
    {
        var display = Kit.Obj(name, parent, x, y).AddComponent<NumberDisplay>();
        display.numberRenderer = new ObjectSequence[digits];
        for (int i = 0; i < digits; i++)
        {
            // Each digit is a ten-child sequence showing child 0, 0.6 to the right of the previous
            // one; for topDisplay, Digit0 sits at 0 and Digit1 at 0.6.
            display.numberRenderer[i] = Kit.Sequence(name + "Digit" + i, display.gameObject, 10, "digit", 0, i * 0.6f, 0);
        }
        return display;
    }
}
