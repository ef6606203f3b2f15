/*
 * Pressing on Leon stretches the tongue, tweening its X scale to 7 over 0.5 s; releasing shrinks
 * it back to 0.64. canClick gates only the stretch, so a release always retracts.
 */
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;

public class CameleonFruitCollect : MonoBehaviour {

    public GameObject Leon;
    public GameObject tongue;
    public GameObject tongueHead;
    public bool canClick = true;
    
    // Use this for initialization
    void Start () {
        Leon.GetOrAddComponent<MouseEventSystem>().MouseEvent += CameleonTongueStretch;
	}

    void CameleonTongueStretch (GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            tongue.transform.DOScaleX(7f, 0.5f).SetEase(Ease.Linear);
        }
        else if (type == MouseEventType.UP)
        {
            tongue.transform.DOScaleX(0.64f, 0.5f).SetEase(Ease.Linear);
        }
    }
}
