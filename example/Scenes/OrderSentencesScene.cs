using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// OrderSentences: the sentence sequence sentences with sentence0 to sentence3, each of five words
/// s0w0, s0w1, ...; two words of each start wrong: sprite "wrong", or hidden when it is the first.
/// The first word's mark shows after the first frame, so wait 0.1 before show.
/// </summary>
public static class OrderSentencesScene
{
    const int count = 4, words = 5;

    public static void Build()
    {
        var game = Kit.Obj("OrderSentences").AddComponent<OrderSentences>();
        game.lifeHUD = Kit.Lives();
        game.goodFX = Kit.Clip("goodFX");
        game.badFX = Kit.Clip("badFX");
        ParticleSystemCleaner stars = Kit.Effect("stars", 0.5f);
        var wrong = new Sprite("wrong");
        GameObject sentences = Kit.Obj("sentences");
        var sequence = sentences.AddComponent<SentenceSequence>();
        for (int i = 0; i < count; i++)
        {
            var sentence = Kit.Obj("sentence" + i, sentences).AddComponent<SentenceCorrections>();
            sentence.mainScript = game;
            sentence.goodEffect = stars;
            sentence.sentence = sequence;
            sentence.maxWordsIndex = 2;
            sentence.goodWordsSequence = new GameObject[words];
            sentence.goodWords = new Sprite[words];
            sentence.badWords = new Sprite[words];
            for (int j = 0; j < words; j++)
            {
                GameObject word = Kit.Button("s" + i + "w" + j, sentence.gameObject, j * 1.5f - 3, 0, 1.4f, 0.6f);
                sentence.goodWordsSequence[j] = word;
                sentence.goodWords[j] = word.GetComponent<SpriteRenderer>().sprite;
                sentence.badWords[j] = wrong;
            }
            sentence.Words = sentence.goodWordsSequence;
        }
        sentences.AddComponent<ObjectSequence>().setCurrentChildIndex(0);
    }
}
