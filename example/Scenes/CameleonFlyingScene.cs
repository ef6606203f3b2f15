using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// CameleonFlying: the chameleon's head low on the left with its tongue (19 units at full stretch,
/// enough for a mosquito anywhere from x 11 on) and the tongue tip, the robot on the left edge,
/// two clouds, two land strips, the time bar and the mosquito prefab.
/// </summary>
public static class CameleonFlyingScene
{
    public static void Build()
    {
        GameObject script = Kit.Obj("CameleonFlying");
        var game = script.AddComponent<CameleonFlying>();
        game.lifeHUD = Kit.Lives();
        game.clickFX = Kit.Clip("clickFX");
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        game.spoofEffectPrefab = Kit.Effect("spoof", 0.5f);
        game.robot = Kit.Button("robot", null, -9, 1, 1.5f, 9);
        GameObject head = Kit.Art("cameleonHead", null, -6, -3).gameObject;
        game.cameleonHeadTransform = head.transform;
        GameObject tongue = Kit.Art("tongue", head).gameObject;
        game.cameleonTongueTransform = tongue.transform;
        Transform end = Kit.Obj("tongueEnd", tongue, 0.5f, 0).transform;
        tongue.SetActive(false);
        GameObject tip = Kit.Button("tongueTip", null, -5.5f, -3);
        var tipScript = tip.AddComponent<CameleonTongueController>();
        tipScript.mainScript = game;
        tipScript.tongueToStretch = tongue.transform;
        tipScript.pointToFollow = end;
        tip.SetActive(false);
        game.cameleonTongueHead = tip;

        game.mosquitoSpawnTime = 2;
        game.mosquitoFlySpeed = 4;
        game.gameTime = 20;
        GameObject mosquito = Kit.Prefab("mosquito");
        mosquito.tag = "mosquito";
        mosquito.AddComponent<SpriteRenderer>().sprite = new Sprite("mosquito");
        mosquito.AddComponent<BoxCollider2D>();
        game.mosquitoPrefab = mosquito;

        game.landTransforms = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            game.landTransforms[i] = Kit.Art("land" + i, null, 19.18f * i, -4.5f).transform;
        }
        game.clouds = new ObjectSequence[2];
        for (int i = 0; i < 2; i++)
        {
            game.clouds[i] = Kit.Sequence("cloud" + i, null, 2, "cloudShape", 0, 4 + 7 * i, 3);
        }
        game.fillBarTransform = Kit.Art("fillBar", null, 8, 5).transform;
    }
}
