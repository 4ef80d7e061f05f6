/*
 * Keeps one UI camera alive across scene loads and destroys any later duplicates.
 */
using UnityEngine;

public class UICameraControl : MonoBehaviour
{
    public static UICameraControl Instance;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
