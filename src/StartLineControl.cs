/*
 * Keeps a child TextMesh the same colour as FadeObject's sprite each frame, so the text fades
 * along with it. A Car-tagged trigger fades this sprite and FadeObject and shrinks the child to
 * 0.25.
 */
using UnityEngine;
using DG.Tweening;


public class StartLineControl : MonoBehaviour
{
    public GameObject FadeObject;
    public float TimeToAnimate = 0.5f;
    // Use this for initialization
    void Start ()
    {
  
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Needs the first child to carry a TextMesh and FadeObject to carry a SpriteRenderer; the
        // copy runs every frame.
        transform.GetChild(0).GetComponent<TextMesh>().color = FadeObject.GetComponent<SpriteRenderer>().color;
	}

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Car"))
        {
            GetComponent<SpriteRenderer>().DOFade(0, TimeToAnimate);
            FadeObject.GetComponent<SpriteRenderer>().DOFade(0, TimeToAnimate);
            transform.GetChild(0).DOScale(0.25f, TimeToAnimate);
        }

    }


}
