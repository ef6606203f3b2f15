using UnityEngine;

/// <summary>
/// EnergizeEarth: the satellite (satelite) at (0, 6) shines down at the Earth point (0, -1). The
/// Earth (earth, centre (0, -3)) turns 15 degrees a second and carries the dish (parabola) on its
/// right side, so the dish is under the beam from about 5 to 7 seconds, then every 24 seconds.
/// From 10 seconds on the cloud crosses at y 3 from x -10 to 10 every 10 seconds, over the beam
/// from about 14.3 to 15.7.
/// </summary>
public static class EnergizeEarthScene
{
    public static void Build()
    {
        var game = Kit.Obj("EnergizeEarth").AddComponent<EnergizeEarth>();
        game.lifeHUD = Kit.Lives();
        game.clickFX = Kit.Clip("clickFX", 0.1f);
        game.goodClick = Kit.Clip("goodClick");
        game.badClick = Kit.Clip("badClick");
        game.goodEffectPrefab = Kit.Effect("stars");

        game.satelite = Kit.Button("satelite", null, 0, 6);
        game.laserStartPoint = Kit.Obj("laserStartPoint", game.satelite, 0, -0.8f).transform;
        game.laser = Kit.Obj("laser", game.satelite);
        game.laserLineRenderer = game.laser.AddComponent<LineRenderer>();
        game.laserLineRenderer.enabled = false;
        game.laserEndPositionOnEarth = Kit.Obj("laserEnd", null, 0, -1).transform;

        GameObject earth = Kit.Button("earth", null, 0, -3, 4, 4);
        earth.tag = "earth";
        earth.AddComponent<EarthRotator>().rotateSpeed = 15;
        GameObject dish = Kit.Button("parabola", earth, 3, 0, 1.6f, 0.6f);
        dish.tag = "parabola";
        dish.transform.localRotation = Quaternion.Euler(0, 0, -90);

        GameObject cloud = Kit.Button("cloud", null, -10, 3, 3, 1.5f);
        cloud.tag = "cloud";
        game.cloudTransform = cloud.transform;
        game.cloudEffect = Kit.Art("cloudEffect", cloud).gameObject;
        game.cloudEffect.SetActive(false);
        game.cloudMoveSpeed = 10;
        game.startMovingCloudDelay = 10;
        game.energyIncreaseRate = 0.007f;

        game.progressBar = Kit.Art("progressBar", null, 6, 4).transform;
    }
}
