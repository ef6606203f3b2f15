/*
 * Follows a target point, and when its trigger meets a collider tagged trash, it grabs that trash,
 * shrinks the tongue and reports the catch to CameleonLakeCleaner.TrashCollected.
 */
using EduUtils.Events;
using UnityEngine;
using EduUtils;
using DG.Tweening;

public class CameleonTrashTongueController : MonoBehaviour {
    public CameleonLakeCleaner mainScript;
    public Transform tongueToStretch;
    public Transform pointToFollow;
    
    private Transform thisTransform;

    void Start()
    {
        thisTransform = transform;
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += TongueTriggerEntered;
    }

    void TongueTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if(other.tag != "trash") {
            return;
        }
        // The collider sits three levels under the trash root (root, category, variant, collider
        // child), so three parent steps reach the root to carry.
        Transform trashTransform = other.transform.parent.parent.parent;
        trashTransform.DOKill();
        tongueToStretch.DOKill();
        // Turning the collider off keeps it from triggering again while carried.
        other.enabled = false;
        trashTransform.parent = thisTransform;
        GameObject trashObj = trashTransform.gameObject;
        var trashTongueSequence = trashObj.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>();
        trashTongueSequence.setCurrentChildIndex(1);
        trashTongueSequence.CurrentChild.GetComponent<SpriteRenderer>().sortingLayerName = "foreground5";
        tongueToStretch.DOScaleY(0.1f, 0.5f).SetEase(Ease.Linear).OnComplete(() => {
            mainScript.TrashCollected(trashObj, other.gameObject.GetComponent<MouseEventSystem>());
        });
    }

    void Update()
    {
        // Matching pointToFollow every frame drags the parented trash along with that point.
        if(thisTransform.position != pointToFollow.position) {
            thisTransform.position = pointToFollow.position;
        }
    }
}
