/*
 * Swaps the attached SpriteRenderer's sprite for the assigned sprite on demand.
 */
using UnityEngine;

public class SpriteChanger : MonoBehaviour
{

    public Sprite sprite;

    public void ChangeSprite()
    {
        GetComponent<SpriteRenderer>().sprite = sprite;
    }
    
}
