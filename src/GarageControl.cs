using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage: its Normal, Video and Legendary sections and the cash it shows.
/// </summary>
public class GarageControl : MonoBehaviour
{
    public static GarageControl Instance;

    public SubGarageControl[] SubGarages;
    public Text CashText;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // A fresh install drives car 0, the Normal car that is always unlocked.
        if (PlayerPrefs.GetString("CarType") == "")
            PlayerPrefs.SetString("CarType", "NormalCar");
        foreach (SubGarageControl sub in SubGarages)
            sub.RepresentButtonForFirstTime();
    }

    public void represetAllTheButtons()
    {
        foreach (SubGarageControl sub in SubGarages)
            sub.RepresentAllButtons();
    }

    /// <summary>
    /// The amount is already stored by its giver; this shows the new total.
    /// </summary>
    public void GiveDollar(int amount)
    {
        CashText.text = PlayerPrefs.GetInt("Cash").ToString();
    }

    public void EndOfCharacterUlock()
    {
        AudioManager.Instance.playSFX("Unlock", 1);
    }

    /// <summary>
    /// A watched video takes one from the car's videos remaining; the last one unlocks and selects it.
    /// </summary>
    public void OnReceivedCarReward(int carId)
    {
        int remained = PlayerPrefs.GetInt("VideoRemained" + carId.ToString()) - 1;
        PlayerPrefs.SetInt("VideoRemained" + carId.ToString(), remained);
        if (remained <= 0)
        {
            PlayerPrefs.SetInt("VideoCar" + carId.ToString(), 1);
            PlayerPrefs.SetString("CarType", "VideoCar");
            PlayerPrefs.SetInt("CarId", carId);
        }
        represetAllTheButtons();
    }
}
