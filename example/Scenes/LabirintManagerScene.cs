using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// LabirintManager: the maze sequence labirint with maze0 to maze2; each maze has doors door0 to
/// door2 (the good one: door2 in maze0, door0 in maze1, door1 in maze2), a map of lights light0 to
/// light3 and a random look.
/// </summary>
public static class LabirintManagerScene
{
    static readonly int[] goodDoors = { 2, 0, 1 };

    public static void Build()
    {
        var game = Kit.Obj("LabirintManager").AddComponent<LabirintManager>();
        game.lifeHUD = Kit.Lives();
        game.clickFX = Kit.Clip("clickFX", 0.1f);
        game.goodClick = Kit.Clip("goodClick");
        game.badClick = Kit.Clip("badClick");
        ParticleSystemCleaner stars = Kit.Effect("stars");
        var onLight = new Sprite("lightOn");
        GameObject labirint = Kit.Obj("labirint");
        var level = labirint.AddComponent<Labirint>();
        for (int i = 0; i < goodDoors.Length; i++)
        {
            GameObject maze = Kit.Obj("maze" + i, labirint);
            var map = maze.AddComponent<MapSequence>();
            map.mainScript = game;
            map.level = level;
            map.starsEffect = stars;
            map.OnLight = onLight;
            map.goodDoorIndex = goodDoors[i];
            map.mapLight = Kit.Obj("mapLight", maze, 0, 3);
            for (int j = 0; j < 4; j++)
            {
                Kit.Art("light" + j, map.mapLight, j, 0);
            }
            map.Doors = new GameObject[3];
            for (int j = 0; j < map.Doors.Length; j++)
            {
                map.Doors[j] = Kit.Button("door" + j, maze, j * 3 - 3, -3);
            }
            Kit.Sequence("look", maze, 3, "look").gameObject.AddComponent<MapRandomSequence>();
        }
        labirint.AddComponent<ObjectSequence>().setCurrentChildIndex(0);
    }
}
