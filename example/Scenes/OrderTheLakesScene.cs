using UnityEngine;

/// <summary>
/// OrderTheLakes: lakes lake0 to lake3, each with its ranks rank0 to rank3, the relisten button
/// and the three rounds' speech clips speech0 to speech2. The right order: round 0, deepest first,
/// lake0, lake3, lake1, lake2; round 1, highest above the sea first, lake1, lake3, lake0, lake2;
/// round 2, largest first, lake2, lake0, lake3, lake1.
/// </summary>
public static class OrderTheLakesScene
{
    public static void Build()
    {
        GameObject script = Kit.Obj("OrderTheLakes");
        var game = script.AddComponent<OrderTheLakes>();
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        game.lifeHUD = Kit.Lives();
        game.speechFX = new AudioClip[3];
        for (int i = 0; i < 3; i++)
        {
            game.speechFX[i] = Kit.Clip("speech" + i, 3);
        }
        game.Lakes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            game.Lakes[i] = Kit.Button("lake" + i, null, i * 3 - 4.5f, 0, 2, 2);
            Kit.Sequence("ranks", game.Lakes[i], 4, "rank", 0, 0, -1.5f);
        }
        game.RelistenBtn = Kit.Button("relisten", null, 6, 4);
        game.goodEffect = Kit.Effect("stars");
        game.waitForNextCondition = 1.5f;
    }
}
