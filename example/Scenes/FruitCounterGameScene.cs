using UnityEngine;

/// <summary>
/// FruitCounterGame: the game on SCRIPT, eight number columns (arrows up0/down0 to up7/down7; the
/// digit strip numbers0 to numbers7 moves up, so the digit at the column's height is its value),
/// the check button and two levels of fruits. Each fruit
/// (food0, food1, ...) shows one of its variants, named typeTxV: V fruits of type T, so the
/// right value of column T is the sum of V over the shown variants of type T.
/// </summary>
public static class FruitCounterGameScene
{
    static readonly float[] values = { 1, 2, 3, 0.5f };
    static readonly string[] names = { "1", "2", "3", "0.5" };

    // Per level: pairs of fruit type and shown variant. Totals: [2, 3, 3, 1, 0, 9, 0, 0] and
    // [2, 2, 0, 0, 2, 0, 3, 1].
    static readonly int[][] levels =
    {
        new[] { 0, 1, 1, 2, 2, 0, 2, 1, 3, 3, 3, 3, 5, 2, 5, 2, 5, 2 },
        new[] { 0, 3, 0, 3, 0, 0, 4, 1, 6, 2, 7, 0, 1, 1 },
    };

    public static void Build()
    {
        GameObject script = Kit.Obj("SCRIPT");
        var game = script.AddComponent<FruitCounterGame>();
        game.clickFX = Kit.Clip("clickFX", 0.1f);
        game.goodClick = Kit.Clip("goodClick");
        game.badClick = Kit.Clip("badClick");
        game.lifeHUD = Kit.Lives();
        game.checkButton = Kit.Button("check", null, 0, -5, 2, 1);
        game.goodEffectPrefab = Kit.Effect("stars", 0.5f);
        game.colums = new FruitNumberColumn[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject columnObject = Kit.Obj("column" + i, null, i * 1.5f - 5.25f, -3);
            var column = columnObject.AddComponent<FruitNumberColumn>();
            column.upArrow = Kit.Button("up" + i, columnObject, 0, 1);
            column.downArrow = Kit.Button("down" + i, columnObject, 0, -1);
            column.numberHolder = Kit.Obj("numbers" + i, columnObject);
            for (int d = 0; d < 10; d++)
            {
                Kit.Art("digit" + d, column.numberHolder, 0, -1.07f * d);
            }
            game.colums[i] = column;
        }
        game.Levels = new GameObject[levels.Length];
        for (int l = 0; l < levels.Length; l++)
        {
            game.Levels[l] = Kit.Obj("level" + l, null, 0, 2);
            for (int k = 0; k < levels[l].Length / 2; k++)
            {
                int type = levels[l][2 * k], shown = levels[l][2 * k + 1];
                var food = Kit.Obj("food" + k, game.Levels[l], k - 4, 0).AddComponent<FoodCounterElement>();
                food.FruitType = type;
                food.fruitValues = values;
                food.fruits = new GameObject[values.Length];
                for (int v = 0; v < values.Length; v++)
                {
                    food.fruits[v] = Kit.Art("type" + type + "x" + names[v], food.gameObject).gameObject;
                }
                food.currentFruitIndex = shown;
                food.value = values[shown];
            }
        }
    }
}
