/*
 * Shows the ObjectSequence child selected by index; SentenceCorrections changes index and calls
 * Start again.
 */
using UnityEngine;
using EduUtils.Visual;

public class SentenceSequence : MonoBehaviour {

    public int index;

    public void Start()
    {
        GetComponent<ObjectSequence>().setCurrentChildIndex(index);
    }

}
