/*
 * Builds the robot-shooting scene. A camera is centred on (9.6, 5.4) and carries the close button,
 * which shares the game's crosshair texture. Three robots are placed diagonally: i = 0, 1, 2 gives
 * (3, 2), (12, 7) and (21, 12). Each robot walks a 4 by 3 rectangle of points grouped under
 * walkPoints, with its three pose sprites as children of a body ObjectSequence.
 */
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// ShootRobotsInLabyrinth: the camera MainCamera with the close button xButton at its corner, and
/// robots robot0 to robot2, each walking a rectangle of walkPoints (right, up, left, down) with
/// its poses walkSide, walkUp and walkDown, mirrored when it walks left.
/// </summary>
public static class ShootRobotsInLabyrinthScene
{
    static readonly string[] poses = { "walkSide", "walkUp", "walkDown" };

    public static void Build()
    {
        var crosshair = new Texture2D(32, 32) { name = "crosshair" };
        GameObject camera = Kit.Obj("MainCamera", null, 9.6f, 5.4f);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(9.6f, 5.4f, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<EDUCam>();
        Kit.Button("xButton", camera, 8.5f, 4.5f).AddComponent<XButtonController>().cursorTexture2D = crosshair;

        var game = Kit.Obj("ShootRobotsInLabyrinth").AddComponent<ShootRobotsInLabyrinth>();
        game.clickFX = Kit.Clip("clickFX");
        game.goodEffectPrefab = Kit.Effect("fireworks");
        game.poofEffectPrefab = Kit.Effect("poof", 0.5f);
        game.cursorTexture2D = crosshair;
        game.robots = new GameObject[3];
        GameObject points = Kit.Obj("walkPoints");
        for (int i = 0; i < 3; i++)
        {
            // Robot i starts at (x, y), which is also the last walk point, so the loop closes on
            // the start.
            float x = 3 + 9 * i, y = 2 + 5 * i;
            GameObject robot = Kit.Obj("robot" + i, null, x, y);
            robot.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            var walker = robot.AddComponent<RobotController>();
            walker.thisSequence = Kit.Obj("body", robot).AddComponent<ObjectSequence>();
            foreach (var pose in poses)
            {
                Kit.Art(pose, walker.thisSequence.gameObject);
            }
            walker.walkSpeed = 2;
            walker.walkPoints = new[]
            {
                Kit.Obj("point", points, x + 4, y).transform,
                Kit.Obj("point", points, x + 4, y + 3).transform,
                Kit.Obj("point", points, x, y + 3).transform,
                Kit.Obj("point", points, x, y).transform,
            };
            // Each entry pairs with the walk point of the same index and picks a pose index from
            // poses: side, up, side, down.
            walker.sequenceChanges = new[] { 0, 1, 0, 2 };
            // Only the third leg, from (x + 4, y + 3) back to (x, y + 3), goes left, so only it
            // flips the sprite with -1.
            walker.xLocalScales = new[] { 1f, 1f, -1f, 1f };
            game.robots[i] = robot;
        }
    }
}
