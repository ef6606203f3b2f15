using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// What the scenes are made of: named objects, blank sprites for art, colliders, clips, digit
/// sequences, hearts and prefabs (kept under an inactive holder, so they never play).
/// </summary>
public static class Kit
{
    static GameObject prefabs;

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform, false);
        }
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>
    /// An object with a blank sprite.
    /// </summary>
    public static SpriteRenderer Art(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var renderer = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(name);
        return renderer;
    }

    /// <summary>
    /// A blank sprite with a box collider, so the mouse reaches it.
    /// </summary>
    public static GameObject Button(string name, GameObject parent = null, float x = 0, float y = 0, float width = 1, float height = 1)
    {
        GameObject button = Art(name, parent, x, y).gameObject;
        button.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return button;
    }

    public static AudioClip Clip(string name, float length = 0.5f)
    {
        return new AudioClip(name, length);
    }

    /// <summary>
    /// An ObjectSequence with count children named prefix0, prefix1, ..., showing child shown.
    /// </summary>
    public static ObjectSequence Sequence(string name, GameObject parent, int count, string prefix, int shown = 0, float x = 0, float y = 0)
    {
        var sequence = Obj(name, parent, x, y).AddComponent<ObjectSequence>();
        for (int i = 0; i < count; i++)
        {
            Art(prefix + i, sequence.gameObject);
        }
        sequence.setCurrentChildIndex(shown);
        return sequence;
    }

    public static LifeHUD Lives(int count = 3)
    {
        GameObject hud = Obj("lifeHUD");
        var renderers = new SpriteRenderer[count];
        for (int i = 0; i < count; i++)
        {
            renderers[i] = Art("heart" + i, hud, i, 0);
        }
        var lives = hud.AddComponent<LifeHUD>();
        lives.hearts = renderers;
        return lives;
    }

    /// <summary>
    /// An object kept as a prefab: only its clones play.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        if (prefabs == null)
        {
            prefabs = Obj("prefabs");
            prefabs.SetActive(false);
        }
        return Obj(name, prefabs);
    }

    public static ParticleSystemCleaner Effect(string name, float duration = 1)
    {
        var effect = Prefab(name).AddComponent<ParticleSystemCleaner>();
        effect.duration = duration;
        return effect;
    }
}
