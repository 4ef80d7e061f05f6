using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The run goes on after a rewarded video: the game-over panel is hidden.
    /// </summary>
    public void GiveSecondChance()
    {
        GameOverPanelControl.Instance.gameObject.SetActive(false);
    }
}
