using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// CameleonLakeCleaner: litter slots trash0 to trash5 on the lake, each showing one kind; the
/// clickable litter is named kind_slot (plastic_3; `show trash3` tells the kind). Bins plasticBin,
/// paperBin, glassBin and foodBin below; the chameleon between them, its head aiming the tongue,
/// whose end (tongueEnd) carries the litter back.
/// </summary>
public static class CameleonLakeCleanerScene
{
    static readonly string[] kinds = { "plastic", "paper", "glass", "food" };
    static readonly string[][] variants = { new[] { "bottle", "bag" }, new[] { "box", "newspaper" }, new[] { "jar", "shard" }, new[] { "apple", "fish" } };

    public static void Build()
    {
        GameObject script = Kit.Obj("CameleonLakeCleaner");
        var game = script.AddComponent<CameleonLakeCleaner>();
        game.clickFX = Kit.Clip("clickFX");
        game.goodFX = Kit.Clip("goodFX");
        game.eatFX = Kit.Clip("eatFX");
        game.badFX = Kit.Clip("badFX");
        game.lifeHUD = Kit.Lives();
        game.trashCans = new ObjectSequence[4];
        game.trashCanShadows = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            float x = i < 2 ? i * 2 - 6 : i * 2;
            ObjectSequence bin = Kit.Sequence(kinds[i] + "Bin", null, 0, "", 0, x, -4.5f);
            Kit.Art("closed", bin.gameObject);
            Kit.Art("open", bin.gameObject);
            bin.setCurrentChildIndex(0);
            bin.gameObject.AddComponent<BoxCollider2D>();
            game.trashCans[i] = bin;
            game.trashCanShadows[i] = Kit.Art("shadow" + i, null, x, -4.5f).gameObject;
            game.trashCanShadows[i].SetActive(false);
        }
        // Slot, kind, variant, then the collider (tagged "trash") and the sprite on the tongue.
        game.trashObjects = new ObjectSequence[6];
        for (int s = 0; s < 6; s++)
        {
            ObjectSequence slot = Kit.Sequence("trash" + s, null, 0, "", 0, s * 2 - 5, 3);
            for (int k = 0; k < 4; k++)
            {
                ObjectSequence kind = Kit.Sequence(kinds[k], slot.gameObject, 0, "");
                foreach (string name in variants[k])
                {
                    ObjectSequence variant = Kit.Sequence(name, kind.gameObject, 0, "");
                    GameObject litter = Kit.Art(kinds[k] + "_" + s, variant.gameObject).gameObject;
                    litter.tag = "trash";
                    litter.AddComponent<PolygonCollider2D>();
                    Kit.Art(name + "OnTongue", variant.gameObject);
                    variant.setCurrentChildIndex(0);
                }
                kind.setCurrentChildIndex(0);
            }
            slot.setCurrentChildIndex(0);
            game.trashObjects[s] = slot;
        }
        // Pose 0 neutral, pose n + 1 for bin n; each pose: idle, head (the tongue's parent), chew.
        game.cameleon = Kit.Sequence("cameleon", null, 0, "", 0, 0, -2);
        for (int p = 0; p < 5; p++)
        {
            ObjectSequence pose = Kit.Sequence("pose" + p, game.cameleon.gameObject, 0, "");
            Kit.Art("idle", pose.gameObject);
            Kit.Art("head", pose.gameObject);
            Kit.Art("chew", pose.gameObject);
            pose.setCurrentChildIndex(0);
        }
        game.cameleon.setCurrentChildIndex(0);
        // The tongue lies along the head's -Y, the side that faces the target once aimed.
        game.cameleonTongue = Kit.Art("tongue", null, 0, -2).gameObject;
        game.cameleonTongue.transform.localScale = new Vector3(1, 0.1f, 1);
        GameObject tip = Kit.Obj("tongueTip", game.cameleonTongue, 0, -1);
        game.cameleonTongue.SetActive(false);
        game.cameleonTongueEnd = Kit.Art("tongueEnd", null, 0, -2).gameObject;
        game.cameleonTongueEnd.AddComponent<BoxCollider2D>();
        var end = game.cameleonTongueEnd.AddComponent<CameleonTrashTongueController>();
        end.mainScript = game;
        end.tongueToStretch = game.cameleonTongue.transform;
        end.pointToFollow = tip.transform;
        game.cameleonTongueEnd.SetActive(false);
        game.cameleonSadFace = Kit.Art("sadFace", null, 0, -1).gameObject;
        game.cameleonSadFace.SetActive(false);
    }
}
