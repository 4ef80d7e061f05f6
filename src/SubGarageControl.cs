/*
 * Manages one group of car buttons in the garage, covering car ids from IndexMin up to but not
 * including IndexMax. The Normal, Video and Legendary flags choose which PlayerPrefs keys decide
 * unlocking: per-car NormalCar and VideoCar keys, a VideoRemained counter, or one shared VIP key,
 * while CarType and CarId together mark the selected car. RepresentButtonForFirstTime wires the
 * buttons and fills the locked and unlocked lists. UnlockCar either selects an unlocked car or
 * starts that kind's unlock path. RepresentAllButtons redraws after prefs change. UnlockRandomCar
 * picks from LockedCar, so it depends on the list being filled first.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubGarageControl : MonoBehaviour
{

    /// <summary>
    /// IndexMin is inclusive and IndexMax is exclusive, so 0 and 5 give car ids 0 to 4 on buttons 0
    /// to 4.
    /// </summary>
    public int IndexMin;
    public int IndexMax;
    public bool Normal;
    public bool Video;
    public bool Legendary;
    public ButtonControl[] CarButtons;
    public Sprite[] CarSprites;
    public Sprite[] CarShadowSprites;
    /// <summary>
    /// Both lists hold button indexes, not car ids; CarButtons maps them back to ids.
    /// </summary>
    public List<int> UnlockedCar;
    public List<int> LockedCar;
    public GarageControl Garage;
    public SelectedCarPanelControl SCPC;
    public GameObject VIPPanel;

    /// <summary>
    /// Each call appends to UnlockedCar and LockedCar without clearing them.
    /// </summary>
    public void RepresentButtonForFirstTime()
    {
        int buttonIndex = 0;
        // CarButtons and the sprite arrays are indexed by buttonIndex from 0, so they need at least
        // IndexMax - IndexMin entries.
        for (int i = IndexMin; i < IndexMax; i++)
        {
            CarButtons[buttonIndex].CarId = i;
            CarButtons[buttonIndex].SCPC = SCPC;
            CarButtons[buttonIndex].SGC = this;
            // Legendary buttons get no sprites from this group's arrays.
            if (!Legendary)
            {
                CarButtons[buttonIndex].CarSprite = CarSprites[buttonIndex];
                CarButtons[buttonIndex].CarShadowSprite = CarShadowSprites[buttonIndex];
            }
            if (Normal)
            {
                // Car 0 is always unlocked. Car 1, the Instagram car, is left out of both
                // random-unlock lists.
                if (PlayerPrefs.GetInt("NormalCar" + i.ToString()) == 1 || i == 0)
                {
                    CarButtons[buttonIndex].isUnlocked = true;
                    if(i!=1)
                    UnlockedCar.Add(buttonIndex);
                    // A button counts as selected only when both the stored type and the stored id
                    // match.
                    if (PlayerPrefs.GetString("CarType") == "NormalCar" && PlayerPrefs.GetInt("CarId") == i)
                    {
                        CarButtons[buttonIndex].isSelected = true;
                    }
                }
                else
                {
                    if (i != 1)
                        LockedCar.Add(buttonIndex);
                }
                if (i == 1)
                {
                    CarButtons[buttonIndex].isInstaButton = true;
                }
            }
            if (Video)
            {
                if (PlayerPrefs.GetInt("VideoCar" + i.ToString()) == 1)
                {
                    CarButtons[buttonIndex].isUnlocked = true;
                    if (PlayerPrefs.GetString("CarType") == "VideoCar" && PlayerPrefs.GetInt("CarId") == i)
                    {
                        CarButtons[buttonIndex].isSelected = true;
                    }
                }
                else if (PlayerPrefs.GetInt("VideoRemained" + i.ToString()) == 0)
                {
                    PlayerPrefs.SetInt("VideoRemained" + i.ToString(), 4);
                    CarButtons[buttonIndex].NumberOfVideoRemained = PlayerPrefs.GetInt("VideoRemained" + i.ToString());
                }
                else
                {
                    CarButtons[buttonIndex].NumberOfVideoRemained = PlayerPrefs.GetInt("VideoRemained" + i.ToString());
                }
                CarButtons[buttonIndex].isVideoButton = true;

            }
            if (Legendary)
            {
                // Every legendary button shares the single VIP pref, so all of them lock or unlock
                // together.
                if (PlayerPrefs.GetInt("VIP") == 1)
                {
                    CarButtons[buttonIndex].isUnlocked = true;
                    if (PlayerPrefs.GetString("CarType") == "VIPCar" && PlayerPrefs.GetInt("CarId") == i)
                    {
                        CarButtons[buttonIndex].isSelected = true;
                    }
                }
                else
                {
                    CarButtons[buttonIndex].isUnlocked = false;
                    CarButtons[buttonIndex].isSelected = false;
                }
                CarButtons[buttonIndex].isVIPButton = true;
            }
            CarButtons[buttonIndex].RepresentButton();
            buttonIndex++;
        }
    }

    /// <summary>
    /// CarId is a car id. Each enabled kind's branch runs in turn; Garage.represetAllTheButtons is
    /// used to redraw after the selection changes.
    /// </summary>
    public void UnlockCar(int CarId, bool instaCar)
    {
        if (Normal)
        {
            if (PlayerPrefs.GetInt("NormalCar" + CarId.ToString()) == 1)
            {
                PlayerPrefs.SetString("CarType", "NormalCar");
                PlayerPrefs.SetInt("CarId", CarId);
                Garage.represetAllTheButtons();
            }
            else if (instaCar)
            {
                // The branch does nothing when no network is reachable.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Application.OpenURL("https://www.instagram.com/welvavex/");
                    // The car is marked unlocked and selected as soon as the page open is
                    // requested.
                    PlayerPrefs.SetInt("NormalCar" + CarId.ToString(), 1);
                    PlayerPrefs.SetString("CarType", "NormalCar");
                    PlayerPrefs.SetInt("CarId", CarId);
                    // Tweens toward a uniform scale equal to the current x over 0.5s and uses its
                    // completion as a timer before the redraw and unlock animation.
                    transform.DOScale(transform.localScale.x, 0.5f).OnComplete(() =>
                    {
                        Garage.represetAllTheButtons();
                        // CarButtons is indexed by the car id here, which matches the button index
                        // only when IndexMin is 0.
                        CarButtons[CarId].PlayUnlockAnimation();
                    });
                }
            }
        }
        if (Video)
        {
            if (PlayerPrefs.GetInt("VideoCar" + CarId.ToString()) == 1)
            {
                PlayerPrefs.SetString("CarType", "VideoCar");
                PlayerPrefs.SetInt("CarId", CarId);
                Garage.represetAllTheButtons();
            }
            else if (AdController.Instance.RewardedVideoAvailable)
            {
                AdController.Instance.RewardType = "CarReward";
                AdController.Instance.CarId = CarId;
                AdController.Instance.ShowRewardedVideo();
            }
        }
        if (Legendary)
        {
            if (PlayerPrefs.GetInt("VIP") == 0)
            {
                VIPPanel.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetString("CarType", "VIPCar");
                PlayerPrefs.SetInt("CarId", CarId);
                Garage.represetAllTheButtons();
            }

        }
    }

    /// <summary>
    /// For the Normal and Video kinds this only ever sets isUnlocked to true, while selection is
    /// recomputed in both directions for every button.
    /// </summary>
    public void RepresentAllButtons()
    {
        for (int i = 0; i < CarButtons.Length; i++)
        {
            if (Normal)
            {
                if (PlayerPrefs.GetInt("NormalCar" + CarButtons[i].CarId.ToString()) == 1)
                {
                    CarButtons[i].isUnlocked = true;
                }
                if (PlayerPrefs.GetString("CarType") == "NormalCar" && PlayerPrefs.GetInt("CarId") == CarButtons[i].CarId)
                {
                    CarButtons[i].isSelected = true;
                }
                else
                {
                    CarButtons[i].isSelected = false;
                }
            }
            if (Video)
            {
                if (PlayerPrefs.GetInt("VideoCar" + CarButtons[i].CarId.ToString()) == 1)
                {
                    CarButtons[i].isUnlocked = true;
                }
                else
                {
                    // The remaining video count is refreshed only for video cars that are still
                    // locked.
                    CarButtons[i].NumberOfVideoRemained = PlayerPrefs.GetInt("VideoRemained" + CarButtons[i].CarId.ToString());
                }
                if (PlayerPrefs.GetString("CarType") == "VideoCar" && PlayerPrefs.GetInt("CarId") == CarButtons[i].CarId)
                {
                    CarButtons[i].isSelected = true;
                }
                else
                {
                    CarButtons[i].isSelected = false;
                }
            }
            if (Legendary)
            {
                if (PlayerPrefs.GetInt("VIP") == 1)
                {
                    CarButtons[i].isUnlocked = true;
                    if (PlayerPrefs.GetString("CarType") == "VIPCar" && PlayerPrefs.GetInt("CarId") == CarButtons[i].CarId)
                    {
                        CarButtons[i].isSelected = true;
                    }
                    else
                        CarButtons[i].isSelected = false;

                }
                else
                {
                    CarButtons[i].isUnlocked = false;
                    CarButtons[i].isSelected = false;
                }

                CarButtons[i].isVIPButton = true;

            }
            CarButtons[i].RepresentButton();
        }
    }

    /// <summary>
    /// Starts the highlight animation; the unlock happens when the coroutine ends.
    /// </summary>
    public void UnlockRandomCar()
    {
        StartCoroutine(SelectedCarAnimation());
    }

    IEnumerator SelectedCarAnimation()
    {
        float waitTime = 0.1f;
        int NumberOfCarsLocked = LockedCar.Count;
        // Five highlight steps per locked car, capped at 20: 3 locked cars give 15 steps and 6
        // give 20. The wait grows from 0.1s by 0.01s per step, so 20 steps take 3.9s in all.
        int NumberOfIteration = NumberOfCarsLocked * 5;
        if (NumberOfIteration >= 20)
            NumberOfIteration = 20;
        List<int> LockedCarRef = new List<int>();
        LockedCarRef.AddRange(LockedCar);
        // Needs at least one locked car; with an empty list Random.Range(0, 0) returns 0 and
        // indexing the empty copy throws.
        int NextAnimationCar = LockedCarRef[Random.Range(0, LockedCarRef.Count)];
        // With exactly one locked car there is no animation and that car is taken directly.
        if (NumberOfCarsLocked != 1)
            for (int i = 0; i < NumberOfIteration; i++)
            {
                CarButtons[NextAnimationCar].PlaySlectionAnimation();
                yield return new WaitForSeconds(waitTime);
                // Each new pick leaves out the car just highlighted, so the highlight moves every
                // step; with two locked cars it alternates.
                LockedCarRef.Clear();
                for (int j = 0; j < LockedCar.Count; j++)
                {
                    if (LockedCar[j] != NextAnimationCar)
                    {
                        LockedCarRef.Add(LockedCar[j]);
                    }
                }
                NextAnimationCar = LockedCarRef[Random.Range(0, LockedCarRef.Count)];
                waitTime += 0.01f;

            }
        else
        {
            NextAnimationCar = LockedCarRef[0];
        }
        // The unlocked car is the pick drawn after the last highlight.
        LockedCar.Remove(NextAnimationCar);
        // The button index is turned back into a car id through the button before it is stored.
        PlayerPrefs.SetInt("NormalCar" + CarButtons[NextAnimationCar].CarId.ToString(), 1);
        PlayerPrefs.SetString("CarType", "NormalCar");
        PlayerPrefs.SetInt("CarId", CarButtons[NextAnimationCar].CarId);
        Garage.represetAllTheButtons();
        Garage.EndOfCharacterUlock();
        // Takes 1000 off the stored Cash after the unlock has been saved.
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 1000);
        CarButtons[NextAnimationCar].PlayUnlockAnimation();
        // The home panel is refreshed only when its instance is set.
        if(HomePanelControl.Instance)
            HomePanelControl.Instance.CheckForButtonState();

    }
}
