/*
 * Moves the object endlessly between minY and maxY with eased tweens; moveSpeed is each leg's
 * duration in seconds, and moveUp picks the first target and flips after every leg.
 */
using DG.Tweening;
using UnityEngine;

public class MovePlanetsUpAndDown : MonoBehaviour
{
    public float moveSpeed = 5;
    public bool moveUp = false;
    public float minY = -4;
    public float maxY = 4;

    private Transform thisTransform;

    private void Start ()
    {
        thisTransform = transform;

        MovePlanet();
	}

    private void MovePlanet()
    {
        thisTransform.DOMoveY(moveUp ? maxY : minY, moveSpeed).SetEase(Ease.InOutQuad).OnComplete(() => {
            moveUp = !moveUp;

            MovePlanet();
        });
    }
}
