using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// JumpOnPlanetsLevelmanager: two level prefabs, each a row of planets 7 apart turning a full turn
/// in 4 s (planet0 at x 0, then x 7, then x 14) inside four walls. The rocket starts on planet0 and
/// flies where its nose points: `show rocket` says "turned 270" when it points right, at the next
/// planet. Level 1 ends on endPlanet; level 2 has a moon moving up and down by 1, then the sun.
/// </summary>
public static class JumpOnPlanetsLevelmanagerScene
{
    public static void Build()
    {
        var manager = Kit.Obj("JumpOnPlanetsLevelmanager").AddComponent<JumpOnPlanetsLevelmanager>();
        manager.lifeHUD = Kit.Lives();
        manager.goodFX = Kit.Clip("goodFX");
        manager.badFX = Kit.Clip("badFX");
        manager.clickFX = Kit.Clip("clickFX");
        var camera = Kit.Obj("camera").AddComponent<CameraFollowRocket>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.followOnX = true;
        ParticleSystemCleaner stars = Kit.Effect("stars", 0.5f);
        manager.levels = new[] { Level("level1", false, camera, stars), Level("level2", true, camera, stars) };
        // As a scene would point it at the rocket of the first level's prefab, until a level starts.
        camera.target = manager.levels[0].rocketTransform;
    }

    static JumpOnPlanets Level(string name, bool sun, CameraFollowRocket camera, ParticleSystemCleaner stars)
    {
        GameObject root = Kit.Prefab(name);
        var level = root.AddComponent<JumpOnPlanets>();
        level.cameraFollowRocket = camera;
        level.goodEffectPrefab = stars;
        level.cameraMaxX = 14;
        level.rocketLaunchSpeed = 20;

        GameObject first = Planet("planet0", root, 0, sun);
        GameObject moon = Planet(sun ? "moon" : "planet1", root, 7, false);
        if (sun)
        {
            var move = moon.AddComponent<MovePlanetsUpAndDown>();
            move.moveSpeed = 2;
            move.minY = -1;
            move.maxY = 1;
            GameObject star = Kit.Art("sun", root, 14, 0).gameObject;
            star.tag = "sun";
            star.AddComponent<CircleCollider2D>().radius = 2;
            level.sunLandPosition = Kit.Obj("sunLand", root, 12, 0).transform;
        }
        else
        {
            Planet("endPlanet", root, 14, false);
        }

        level.walls = new[] { Wall("wallTop", root, 7, 5.5f, 30, 1), Wall("wallBottom", root, 7, -5.5f, 30, 1),
            Wall("wallLeft", root, -5.5f, 0, 1, 12), Wall("wallRight", root, 19.5f, 0, 1, 12) };

        level.rocket = Kit.Art("rocket", first, 0, 1.37f).gameObject;
        level.rocket.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        level.rocketRigidbody2D = level.rocket.AddComponent<Rigidbody2D>();
        level.rocketRigidbody2D.isKinematic = true;
        level.rocketTransform = level.rocket.transform;
        level.rocketLaunchPoint = Kit.Obj("launchPoint", level.rocket, 0, 1).transform;
        level.rocketFire = Kit.Art("fire", level.rocket, 0, -0.7f).gameObject;
        level.rocketFire.SetActive(false);
        return level;
    }

    static GameObject Planet(string name, GameObject parent, float x, bool rotateRight)
    {
        GameObject planet = Kit.Art(name, parent, x, 0).gameObject;
        planet.tag = "asteroid";
        planet.AddComponent<CircleCollider2D>().radius = 1.2f;
        var rotator = planet.AddComponent<PlanetRotator>();
        rotator.rotateSpeed = 90;
        rotator.rotateRight = rotateRight;
        return planet;
    }

    static GameObject Wall(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject wall = Kit.Art(name, parent, x, y).gameObject;
        wall.tag = "wall";
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return wall;
    }
}
