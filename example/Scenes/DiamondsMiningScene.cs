using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// DiamondsMining: the plank swings from the surface (y 1) down to y -9 with the boy on it; gems
/// (prefab "gem", 14 variants) lie underground; the dig goes 0.5 a segment, 25 segments. The
/// scoreBoard holds count{i}units and count{i}tens for each gem kind and its nextLevel button;
/// two rounds. Keys: LeftArrow or A and RightArrow or D start the dig to that side, UpArrow or W
/// and DownArrow or S steer it.
/// </summary>
public static class DiamondsMiningScene
{
    public static void Build()
    {
        var game = Kit.Obj("DiamondsMining").AddComponent<DiamondsMining>();
        game.clickFX = Kit.Clip("clickFX", 0.1f);
        game.goodFX = Kit.Clip("goodFX");
        game.goodEffectPrefab = Kit.Effect("sparkle", 0.5f);
        game.miningEffectPrefab = Kit.Effect("dust", 0.3f);
        game.sky = Kit.Art("sky", null, 0, 5).gameObject;
        game.upperBg = Kit.Art("upperBg", null, 0, 5).gameObject;
        game.upperBg.SetActive(false);
        game.rotatorController = Kit.Art("rotator", null, 1.5f, 2).gameObject.AddComponent<MiningRotatorController>();
        game.rotateAmount = 15;
        game.plankSpeed = 3;
        game.plank = Kit.Art("plank", null, 0, 1).transform;
        game.plankEndPoint = Kit.Obj("plankEndPoint", null, 0, -9).transform;

        GameObject boy = Kit.Button("boy", game.plank.gameObject);
        game.boyTransform = boy.transform;
        game.boyAnimator = boy.AddComponent<Animator>();
        game.boyWalkWay = Kit.Obj("boyWalkWay", boy, 0.5f).transform;
        game.holeSpawnTransform = Kit.Obj("holeSpawn", boy).transform;
        game.leftHolePrefab = Kit.Prefab("leftHole");
        game.rightHolePrefab = Kit.Prefab("rightHole");

        game.progressBar = Kit.Art("progressBar", null, -6, 4).gameObject;
        game.progressBarGrey = Kit.Art("progressBarGrey", game.progressBar).transform;
        game.progressBar.SetActive(false);

        GameObject gem = Kit.Prefab("gem");
        gem.tag = "gem";
        gem.AddComponent<BoxCollider2D>();
        gem.AddComponent<ObjectSequence>();
        for (int i = 0; i < 14; i++)
        {
            Kit.Art("gem" + i, gem);
        }
        game.gemPrefab = gem;
        game.numberOfGems = 14;
        game.gemMinXSpawnCoord = -12;
        game.gemMaxXSpawnCoord = 12;
        game.gemMinYSpawnCoord = -8;
        game.gemMaxYSpawnCoord = -1;
        game.toAsk = 2;

        game.scoreBoard = Kit.Obj("scoreBoard", null, 0, 6);
        var board = game.scoreBoard.AddComponent<MiningScoreBoardController>();
        game.scoreBoardController = board;
        board.mainScript = game;
        board.nextLevelButton = Kit.Button("nextLevel", game.scoreBoard, 0, 3);
        board.numbers = new MultiDimensionalSpriteArray[14];
        for (int i = 0; i < 14; i++)
        {
            ObjectSequence tens = Kit.Sequence("count" + i + "tens", game.scoreBoard, 10, "digit", 0, i - 7, 0);
            tens.gameObject.SetActive(false);
            board.numbers[i] = new MultiDimensionalSpriteArray
            {
                elements = new[] { Kit.Sequence("count" + i + "units", game.scoreBoard, 10, "digit", 0, i - 6.6f, 0), tens },
            };
        }
        game.scoreBoard.SetActive(false);
    }
}
