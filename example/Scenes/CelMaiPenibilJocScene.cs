using UnityEngine;

/// <summary>
/// CelMaiPenibilJoc: five lakes (lakeImage shows lake0 to lake4, lakeTitle title0 to title4), four
/// weather slots of three kinds each (weather0 to weather3, kind0 the good one), and the buttons
/// stupidButton1 (some weather is bad) and stupidButton2 (all weather is good).
/// </summary>
public static class CelMaiPenibilJocScene
{
    public static void Build()
    {
        GameObject script = Kit.Obj("CelMaiPenibilJoc");
        var game = script.AddComponent<CelMaiPenibilJoc>();
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        game.lifeHUD = Kit.Lives();
        game.lakeImage = Kit.Sequence("lakeImage", null, 5, "lake", 0, 0, 1);
        game.lakeTitle = Kit.Sequence("lakeTitle", null, 5, "title", 0, 0, 4);
        game.weather = new EduUtils.Visual.ObjectSequence[4];
        game.goodPositions = new int[4];
        for (int i = 0; i < 4; i++)
        {
            game.weather[i] = Kit.Sequence("weather" + i, null, 3, "kind", 0, i * 2 - 3, 2.5f);
            game.goodPositions[i] = i;
        }
        game.stupidButton1 = Kit.Button("stupidButton1", null, -2, -3, 3, 1);
        game.stupidButton2 = Kit.Button("stupidButton2", null, 2, -3, 3, 1);
        game.goodEffectPrefab = Kit.Effect("stars", 0.5f);
    }
}
