using UnityEngine;
using DG.Tweening;
using EduUtils.Events;

/// <summary>
/// Trigger on the tongue tip: catches a mosquito and pulls it back before handing it to
/// CameleonFlying.
/// </summary>
public class CameleonTongueController : MonoBehaviour
{

    public CameleonFlying mainScript;
    public Transform tongueToStretch;
    public Transform pointToFollow;
    private Transform thisTransform;


    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
        gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += TongueTriggerEntered;
    }

    private void TongueTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag != "mosquito")
            return;

        // Stops the mosquito's flight so its OnComplete never destroys it while it is held on the
        // tongue.
        other.transform.DOKill();
        tongueToStretch.transform.DOKill();
        other.enabled = false; //stop collider from detecting when entering
        // Parented to the tip, so it travels back with the tongue.
        other.transform.parent = thisTransform;
        GameObject mosquitoObj = other.gameObject;
        tongueToStretch.DOScaleX(1f, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
        {
            mainScript.MosquitoEaten(mosquitoObj); //call mainscript's function to take care of mosquito eating and effects

        });
    }

    // Update is called once per frame
    void Update()
    {
        // The tip follows pointToFollow every frame so it stays at the end of the stretching
        // tongue.
        if (thisTransform.position != pointToFollow.position)
            thisTransform.position = pointToFollow.position;
    }

}
