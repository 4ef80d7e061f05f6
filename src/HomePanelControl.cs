using UnityEngine;
using UnityEngine.UI;

public class HomePanelControl : MonoBehaviour
{
    public static HomePanelControl Instance;

    public Text CashText;
    public GameObject NoAdsButton;
    public GameObject RandomUnlockButton;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CheckForButtonState();
    }

    /// <summary>
    /// Shows the stored cash, the no-ads button until it is bought, and the random unlock only
    /// while the cash covers the 1000 that UnlockRandomCar takes.
    /// </summary>
    public void CheckForButtonState()
    {
        int cash = PlayerPrefs.GetInt("Cash");
        CashText.text = cash.ToString();
        NoAdsButton.SetActive(PlayerPrefs.GetInt("NoAdsPurchased") != 1);
        RandomUnlockButton.SetActive(cash >= 1000);
    }
}
