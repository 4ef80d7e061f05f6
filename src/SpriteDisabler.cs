/*
 * Sets up a marker sprite: at start it hides the renderer unless it is meant to react to
 * collisions, and it can start an endless back-and-forth movement along X or Y. When a Car-tagged
 * collider enters its trigger with disableOnColllide set, it fades out while growing.
 */
using UnityEngine;
using DG.Tweening;


public class SpriteDisabler : MonoBehaviour
{
    public bool disableOnColllide;
    public bool UpdownAnimationX;
    public bool UpdownAnimationY;


    // Use this for initialization
    void Start ()
    {
        if (!disableOnColllide)
            GetComponent<SpriteRenderer>().enabled = false;

        // X takes precedence; the Y movement runs only when the X movement is off.
        if(UpdownAnimationX)
        {
            // The movement goes 0.3 units further away from the parent's origin, so an object left
            // of centre bounces further left and one on the right bounces further right, yoyoing
            // every 0.5s.
            if (transform.localPosition.x < 0)
            {
                transform.DOLocalMoveX((transform.localPosition.x) - 0.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Unset);
                
                return;
            }
            else
            {
                transform.DOLocalMoveX((transform.localPosition.x) + 0.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Unset);
            }
        }

        else if (UpdownAnimationY)
        {
            if (transform.localPosition.y < 0)
            {
                transform.DOLocalMoveY((transform.localPosition.y) - 0.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Unset);
                return;
            }
            else
            {
                transform.DOLocalMoveY((transform.localPosition.y) + 0.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Unset);
            }
        }
	}


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Car") && disableOnColllide)
        {
            GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
            // Small objects grow to a scale magnitude of 0.5 along x, for example 0.25 times a
            // factor of 2 gives 0.5; objects at scale 1 or more grow by 1.6.
            if (Mathf.Abs(transform.localScale.x) < 1)
                transform.DOScale((0.5f / Mathf.Abs(transform.localScale.x)) * transform.localScale, 0.5f);
            else
                transform.DOScale(1.6f * transform.localScale, 0.5f);
        }
    }
}
