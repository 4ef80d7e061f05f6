/*
 * Cycles a SpriteRenderer through the sprites array at FPS frames per second while walking is on,
 * and puts back the starting sprite when it stops. The coroutine polls the play flag every frame,
 * so a stop takes effect on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimator : MonoBehaviour
{

    public Sprite[] sprites = new Sprite[4];
    public float FPS = 6.0f;
    
    public float FPS_Counter;
    public float calulated_FPS;
    bool PlayWalkAnimation;
    SpriteRenderer sp;

    // Use this for initialization
    void Start()
    {
        // Seconds per frame; FPS 6 gives about 0.167s. An FPS of 0 yields float infinity, so no
        // frame would ever advance.
        calulated_FPS = 1 / FPS;
        sp = GetComponent<SpriteRenderer>();
        initialSprite = sp.sprite;
    }

    bool set = false;
    public void PlayWalkingAnimation()
    {
        if(!set)
        {
            // On the first play the counter is preset to a full interval, so the first sprite
            // shows on the first tick instead of one interval later.
            FPS_Counter = calulated_FPS;
            set = true;
        }
        PlayWalkAnimation = true;

        // A call replaces the running coroutine, so repeated calls don't advance the frames faster.
        StopAllCoroutines();
        StartCoroutine(WalkAnimation());
    }

    public void StopWalkingAnimation()
    {
        PlayWalkAnimation = false;
    }

    Sprite initialSprite;
    int currentSprite;

    IEnumerator WalkAnimation()
    {
        while (PlayWalkAnimation)
        {   
            FPS_Counter += Time.deltaTime;

            if (FPS_Counter >= calulated_FPS && PlayWalkAnimation)
            {
                FPS_Counter = 0;
                sp.sprite = sprites[currentSprite];
                // currentSprite is never reset on stop, so a later play resumes from where the
                // cycle left off.
                currentSprite++;
                if(currentSprite >= sprites.Length)
                {
                    currentSprite = 0;
                }
            }
            yield return null;
        }
        // Reached only once the loop sees the flag off; this also resets the counter and the set
        // flag so the next play starts with an immediate frame again.
        sp.sprite = initialSprite;
        FPS_Counter = 0;
        set = false;
    }


}
