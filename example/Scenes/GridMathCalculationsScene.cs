/*
 * Builds the GridMathCalculations scene: a GridRep whose rows hold size × size clickable cells,
 * six cards with two digit sequences each, and the Square prefab. Both cells and cards start at
 * zero scale.
 */
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// GridMathCalculations: a 10 x 10 grid of cells cellI_J (row 0 and column 0 are headers), six
/// cards card0 to card5 with their factors (left and right, digits 0-9) and the Square prefab.
/// </summary>
public static class GridMathCalculationsScene
{
    const int size = 10;

    public static void Build()
    {
        GameObject script = Kit.Obj("GridMathCalculations");
        var game = script.AddComponent<GridMathCalculations>();
        game.clickFX = Kit.Clip("clickFX");
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        game.lifeHUD = Kit.Lives();
        game.grid = Kit.Obj("grid", null, -5, 5).AddComponent<GridRep>();
        game.grid.rows = new GridRow[size];
        for (int i = 0; i < size; i++)
        {
            game.grid.rows[i] = new GridRow { elements = new GameObject[size] };
            for (int j = 0; j < size; j++)
            {
                // Columns run right and rows run down from the grid origin (-5, 5), so cell3_4
                // lands at world (-1, 2).
                GameObject cell = Kit.Button("cell" + i + "_" + j, game.grid.gameObject, j, -i);
                cell.AddComponent<CellCoordonates>();
                cell.transform.localScale = Vector3.zero;
                game.grid.rows[i].elements[j] = cell;
            }
        }
        game.frameOperations = new GameObject[6];
        for (int n = 0; n < 6; n++)
        {
            // Cards stack down 1.5 apart at x 7, from y 4 for card0 to -3.5 for card5.
            GameObject card = Kit.Art("card" + n, null, 7, 4 - n * 1.5f).gameObject;
            card.AddComponent<PolygonCollider2D>();
            card.transform.localScale = Vector3.zero;
            // left and right each have size children, digit0 to digit9, and show child 0.
            Kit.Sequence("left", card, size, "digit", 0, -0.3f, 0);
            Kit.Sequence("right", card, size, "digit", 0, 0.3f, 0);
            game.frameOperations[n] = card;
        }
        game.Square = Kit.Prefab("Square");
        // The Square prefab sits under Kit's inactive holder, so only its clones and their art are
        // active.
        Kit.Art("squareArt", game.Square);
    }
}
