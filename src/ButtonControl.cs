using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One car button of a garage section: SubGarageControl sets its state, RepresentButton draws it.
/// </summary>
public class ButtonControl : MonoBehaviour
{
    public int CarId;
    public SelectedCarPanelControl SCPC;
    public SubGarageControl SGC;
    public Sprite CarSprite;
    public Sprite CarShadowSprite;
    public bool isUnlocked;
    public bool isSelected;
    public bool isInstaButton;
    public bool isVideoButton;
    public bool isVIPButton;
    public int NumberOfVideoRemained;

    public Image CarImage;
    public GameObject LockIcon;
    public GameObject SelectedFrame;
    public Text VideoText;

    public void RepresentButton()
    {
        // Legendary sections set no sprite; their buttons keep the one they have.
        if (CarSprite)
            CarImage.sprite = CarSprite;
        LockIcon.SetActive(!isUnlocked);
        SelectedFrame.SetActive(isSelected);
        if (isVideoButton)
            VideoText.text = isUnlocked ? "" : NumberOfVideoRemained.ToString();
    }

    public void PlayUnlockAnimation()
    {
        transform.DOScale(1.2f, 0.15f).SetLoops(2, LoopType.Yoyo);
    }

    public void PlaySlectionAnimation()
    {
        transform.DOScale(1.1f, 0.05f).SetLoops(2, LoopType.Yoyo);
    }

    /// <summary>
    /// The button's click.
    /// </summary>
    public void OnButtonPressed()
    {
        AudioManager.Instance.playSFX("Button", 0.5f);
        SGC.UnlockCar(CarId, isInstaButton);
    }
}
