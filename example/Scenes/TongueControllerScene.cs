using UnityEngine;

/// <summary>
/// TongueController: Leon on the left with its tongue (14 units at full stretch) and the tongue
/// tip, ten fruits in a row within reach, the bar, and the cues: Ada, the owl Bufnita, the bear Urs
/// (off screen at x 11) and their three marks. A cue starts at 6 s and every 12 s after; it plays
/// 4 or 5 s.
/// </summary>
public static class TongueControllerScene
{
    public static void Build()
    {
        GameObject tip = Kit.Button("tongueTip", null, -5.72f, -2, 0.8f, 0.8f);
        var game = tip.AddComponent<TongueController>();
        game.lifeHUD = Kit.Lives();
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        game.goodSmiley = Kit.Effect("goodSmiley", 0.5f);

        var cameleon = Kit.Obj("cameleon").AddComponent<CameleonFruitCollect>();
        cameleon.Leon = Kit.Button("Leon", null, -7, -2, 2, 2);
        game.cameleonAnimator = cameleon.Leon.AddComponent<Animator>();
        cameleon.tongue = Kit.Art("tongue", cameleon.Leon).gameObject;
        cameleon.tongue.transform.localScale = new Vector3(0.64f, 1, 1);
        cameleon.tongueHead = tip;
        game.cameleon = cameleon;
        game.tongueToStretch = cameleon.tongue.transform;
        game.pointToFollow = Kit.Obj("tongueEnd", cameleon.tongue, 2, 0).transform;
        game.barr = Kit.Art("barr", null, -3, 5).gameObject;
        game.barr.transform.localScale = new Vector3(0, 1, 1);
        for (int i = 0; i < 10; i++)
        {
            GameObject fruit = Kit.Button("fruit" + i, null, -4 + 1.1f * i, -2, 0.8f, 0.8f);
            fruit.tag = "fruit";
        }

        GameObject cues = Kit.Obj("cues");
        var mark = cues.AddComponent<AttentionToTheExclamationMark>();
        mark.Ada = Kit.Sequence("Ada", cues, 2, "adaPose", 0, -9, 2);
        mark.Bufnita = Kit.Art("Bufnita", cues, -4, 4).gameObject;
        mark.Urs = Kit.Art("Urs", cues, 11, 1).gameObject;
        mark.Marks = new GameObject[3];
        float[] markX = { -9, 0, 8 };
        for (int i = 0; i < 3; i++)
        {
            GameObject sign = Kit.Art("mark" + i, cues, markX[i], 3).gameObject;
            sign.AddComponent<Animator>().enabled = false;
            mark.Marks[i] = sign;
        }
        mark.time = 6;
        mark.timeRate = 12;
        game.mark = mark;
    }
}
