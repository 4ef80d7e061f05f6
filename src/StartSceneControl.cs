/*
 * Hides all three splash images and then immediately loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.Impl;

public class StartSceneControl : MonoBehaviour
{

	[SerializeField] private Image splash_iPhoneX;
	[SerializeField] private Image splash_iPhone;
	[SerializeField] private Image splash_iPad;
    private bool isTabletDevice = false;

    private void Awake()
	{
		splash_iPhoneX.gameObject.SetActive(false);
		splash_iPhone.gameObject.SetActive(false);
		splash_iPad.gameObject.SetActive(false);

		// LoadGame runs before SetSplash, so any splash set up afterwards happens while the next
		// scene is already loading.
		LoadGame();
		SetSplash ();
	}

	void SetSplash ()
	{
    }

    void LoadGame()
    {
        CancelInvoke();
		// The integer is the scene's position in the build settings list.
		SceneManager.LoadScene(1);
    }
		

}
