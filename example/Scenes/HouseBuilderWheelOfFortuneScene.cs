using System;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// HouseBuilderWheelOfFortune: the arrow in the middle, whose child tip lies on the stack it
/// picked; the stacks stack0 to stack5 around it, at the arrow's six angles; mainStack under the
/// new part; the timer bar; the part prefab houseElement with its ranks foundation to chimney.
/// Parts lie on their stack's place: `show houseElement` lists them all, the new one at (0, 0).
/// </summary>
public static class HouseBuilderWheelOfFortuneScene
{
    const float radius = 4;
    static readonly string[] ranks = { "foundation", "floor", "walls", "door", "windows", "balcony", "roof", "chimney" };

    public static void Build()
    {
        var game = Kit.Obj("HouseBuilderWheelOfFortune").AddComponent<HouseBuilderWheelOfFortune>();
        game.lifeHUD = Kit.Lives();
        game.clickFX = Kit.Clip("clickFX");
        game.goodClick = Kit.Clip("goodClick");
        game.badClick = Kit.Clip("badClick");
        game.arrow = Kit.Art("arrow").gameObject.AddComponent<HouseArrow>();
        Kit.Obj("tip", game.arrow.gameObject, radius, 0);
        game.arrow.rotations = new float[6];
        game.colliders = new GameObject[6];
        GameObject stacks = Kit.Obj("stacks");
        for (int i = 0; i < 6; i++)
        {
            game.arrow.rotations[i] = i * 60;
            double angle = i * Math.PI / 3;
            game.colliders[i] = Kit.Button("stack" + i, stacks, radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle), 2, 2);
        }
        game.mainStack = Kit.Button("mainStack", null, 0, 0, 2, 2);
        game.bar = Kit.Art("bar", null, 0, -6).gameObject.AddComponent<ScalingBar>();
        game.goodEffectPrefab = Kit.Effect("stars");
        game.badEffectPrefab = Kit.Effect("break");
        game.highlightPrefab = Kit.Prefab("highlight");
        game.highlightPrefab.AddComponent<SpriteRenderer>().sprite = new Sprite("highlight");
        var part = Kit.Prefab("houseElement").AddComponent<ObjectSequence>();
        foreach (var rank in ranks)
        {
            Kit.Art(rank, part.gameObject);
        }
        part.setCurrentChildIndex(0);
        game.houseElementPrefab = part;
    }
}
