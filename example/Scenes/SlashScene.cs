using UnityEngine;

/// <summary>
/// Slash: four spawners at x -11 and 11 send square, circle and triangle bodies (size 1) along the
/// rows y 2.25, 0.75 (rightwards) and -0.75, -2.25 (leftwards), one every 2 s per row at 1.5 a
/// second, so the bodies of two rows going the same way stand in columns; `show square` (circle,
/// triangle) lists every body of that kind. The Slash object holds the LineRenderer; "bar" grows.
/// </summary>
public static class SlashScene
{
    public static void Build()
    {
        Kit.Obj("camera").AddComponent<Camera>().tag = "MainCamera";
        GameObject script = Kit.Obj("Slash");
        script.AddComponent<LineRenderer>();
        var game = script.AddComponent<Slash>();
        game.lifeHUD = Kit.Lives();
        game.slashFX = Kit.Clip("slashFX");
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        game.barr = Kit.Art("bar", null, -9, -4).gameObject;
        game.barr.transform.localScale = new Vector3(1, 0, 1);
        for (int side = 0; side < 2; side++)
        {
            var bodies = new GameObject[3];
            for (int kind = 0; kind < 3; kind++)
            {
                bodies[kind] = Body(kind, side == 0);
            }
            for (int row = 0; row < 2; row++)
            {
                var spawner = Kit.Obj("spawner" + side + row, null, side == 0 ? -11 : 11, 2.25f - 1.5f * (2 * side + row));
                var spawn = spawner.AddComponent<GeometricBodiesSpawner>();
                spawn.bodies = bodies;
                spawn.spawnTime = 2;
            }
        }
    }

    static GameObject Body(int kind, bool rightwards)
    {
        GameObject body = Kit.Prefab(new[] { "square", "circle", "triangle" }[kind]);
        if (kind == 0)
        {
            body.AddComponent<BoxCollider2D>();
        }
        else if (kind == 1)
        {
            body.AddComponent<CircleCollider2D>();
        }
        else
        {
            body.AddComponent<PolygonCollider2D>();
        }
        var mover = body.AddComponent<SpawnedBodiesGO>();
        mover.speed = 1.5f;
        mover.moveLeft = rightwards;
        mover.moveRight = !rightwards;
        return body;
    }
}
