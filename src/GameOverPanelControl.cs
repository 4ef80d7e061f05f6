using UnityEngine;
using UnityEngine.UI;

public class GameOverPanelControl : MonoBehaviour
{
    public static GameOverPanelControl Instance;

    /// <summary>
    /// The cash the run earned, already added to "Cash".
    /// </summary>
    public int CashEarned;
    public Text CashText;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Pays the run's cash once more and shows the doubled amount.
    /// </summary>
    public void Give2XMoney()
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + CashEarned);
        CashText.text = (CashEarned * 2).ToString();
    }
}
