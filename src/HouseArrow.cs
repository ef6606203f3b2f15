/*
 * Spins the arrow to an angle from rotations, adding extra turns and an easing, and raises
 * DoneSpin when the tween completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class HouseArrow : MonoBehaviour
{
    public float[] rotations;
    public event UnityAction DoneSpin;

    public void RotateTo(int rotationIndex, float duration = 5)
    {
        // Example: rotations[i]=90 at current z=30 gives rotTo=1530 and rotTot=1500; adding that
        // to 30 ends at 1530, which is 90 after four full turns.
        float rotTo = 360 + rotations[rotationIndex] + (3 * 360);
        float rotTot = rotTo - transform.eulerAngles.z;
        transform.DORotate(new Vector3(0, 0, rotTot), duration, RotateMode.WorldAxisAdd)
            .SetEase(Ease.OutExpo).OnComplete(doneSpin);
    }

    void doneSpin() {
        if (DoneSpin != null)
        {
            DoneSpin();
        }
    }

    public void Kill()
    {
        transform.DOKill(false);
    }
}
