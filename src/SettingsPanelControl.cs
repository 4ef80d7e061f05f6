/*
 * Drives a settings panel that keeps audio and vibration switches in PlayerPrefs, where 0 means
 * on, and shows each switch's state through its button's alpha. Awake publishes the static
 * Instance and applies the stored state. The toggle handlers flip a pref and then call
 * ButtonDisplayActivity, which re-reads the prefs to set both the flags and the alpha, so the
 * prefs decide what is shown. The settings button opens or closes the panel with staggered DOTween
 * animations. DisableSettingButton fades everything out and deactivates the object later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingsPanelControl : MonoBehaviour
{

    public static SettingsPanelControl Instance;

    public Image settingsButton;
    public Image SettingsBG;
    public Image AudioButton;
    public Image VibrationButton;
    public Image RestorePurchaseButton;
    public Image GDPRButton;

    public bool CloseOrOpen;

    private bool animmationRunning;

    public bool AudioOn;
    public bool VibrationOn;

    private void Awake()
    {
        Instance = this;
        ButtonDisplayActivity();
    }

    public void ButtonDisplayActivity()
    {


        // The check skips the music call when no AudioManager instance is set; the button handlers
        // below call it without this check.
        if(AudioManager.Instance)
            AudioManager.Instance.BGMusicActivity();

        // GetInt returns 0 for a key that was never stored, so audio and vibration count as on
        // until first toggled.
        if (PlayerPrefs.GetInt("Audio") == 0)
        {
            // A zero-duration fade sets the alpha at once: 1 for on, 0.5 for off.
            AudioButton.DOFade(1, 0);
            AudioOn = true;
        }

        else
        {
            AudioButton.DOFade(0.5f, 0);
            AudioOn = false;
        }

        if (PlayerPrefs.GetInt("Vibration") == 0)
        {
            VibrationButton.DOFade(1, 0);
            VibrationOn = true;
        }
        else
        {
            VibrationButton.DOFade(0.5f, 0);
            VibrationOn = false;
        }
    }

    public void OnAudioButtonPressed()
    {
        AudioManager.Instance.playSFX("Button", 0.5f);
        // The flag set here is overwritten right away by ButtonDisplayActivity, which derives it
        // again from the new pref value.
        if (PlayerPrefs.GetInt("Audio") == 0) { PlayerPrefs.SetInt("Audio", 1); AudioOn = false; }
        else { PlayerPrefs.SetInt("Audio", 0); AudioOn = true; }

        ButtonDisplayActivity();
    }

    public void OnVibrationButtonPressed()
    {
        AudioManager.Instance.playSFX("Button", 0.5f);
        if (PlayerPrefs.GetInt("Vibration") == 0) { PlayerPrefs.SetInt("Vibration", 1); VibrationOn = false; }
        else { PlayerPrefs.SetInt("Vibration", 0); VibrationOn = true; }

        ButtonDisplayActivity();
    }

    public void OnGDPRButtonPressed()
    {
        AudioManager.Instance.playSFX("Button", 0.5f);
    }

    public void OnRestoreButtonPressed()
    {
        AudioManager.Instance.playSFX("Button", 0.5f);
    }



    public void OnSettingsButtonPressed()
    {
        // Presses are ignored while a tween sequence runs; the flag is cleared by the OnComplete
        // of the last staggered button tween.
        if (!animmationRunning)
        {
            AudioManager.Instance.playSFX("Button", 0.5f);
            if (!CloseOrOpen)
            {
                animmationRunning = true;

                settingsButton.transform.DORotate(new Vector3(0, 0, -90), 0.5f);
                SettingsBG.transform.DOScaleX(1, 0.5f).SetEase(Ease.OutBack);

                // The buttons start 0.1s apart, at delays 0, 0.1, 0.2 and 0.3, and each lasts
                // 0.2s, so the last one ends at 0.5s, together with the background and rotation
                // tweens.
                float delayCounter = 0;
                AudioButton.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetEase(Ease.OutBack).SetDelay(delayCounter);
                delayCounter += 0.1f;
                VibrationButton.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetEase(Ease.OutBack).SetDelay(delayCounter);
                delayCounter += 0.1f;
                RestorePurchaseButton.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetEase(Ease.OutBack).SetDelay(delayCounter);
                delayCounter += 0.1f;
                GDPRButton.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetEase(Ease.OutBack).SetDelay(delayCounter).OnComplete(()=>{animmationRunning = false;});

            }
            else
            {
                animmationRunning = true;

                settingsButton.transform.DORotate(new Vector3(0, 0, 0), 0.5f);
                SettingsBG.transform.DOScaleX(0, 0.5f).SetEase(Ease.InBack);
                float delayCounter = 0;
                // Closing runs the stagger in reverse order, so the button that opened last
                // shrinks first and the Audio button finishes the sequence.
                GDPRButton.transform.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).SetDelay(delayCounter);
                delayCounter += 0.1f;
                RestorePurchaseButton.transform.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).SetDelay(delayCounter);
                delayCounter += 0.1f;
                VibrationButton.transform.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).SetDelay(delayCounter);
                delayCounter += 0.1f;
                AudioButton.transform.DOScale(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.InBack).SetDelay(delayCounter).OnComplete(() => { animmationRunning = false;});
            }
           
            // The state flips as soon as the animation starts, so the next accepted press runs the
            // opposite direction.
            CloseOrOpen = !CloseOrOpen;

        }

    }

    /// <summary>
    /// Fades all six images over 0.25s, then deactivates the object after 0.5s.
    /// </summary>
    public void DisableSettingButton()
    {
        settingsButton.DOFade(0, 0.25f);
        SettingsBG.DOFade(0, 0.25f);
        AudioButton.DOFade(0, 0.25f);
        VibrationButton.DOFade(0, 0.25f);
        RestorePurchaseButton.DOFade(0, 0.25f);
        GDPRButton.DOFade(0, 0.25f);
        // Invoke looks up the method by its name string, so renaming DisableSettings would stop
        // the deactivation.
        Invoke("DisableSettings", 0.5f);
       
    }

    private void DisableSettings()
    {
        gameObject.SetActive(false);
    }

}
