/*
 * Loading panel view that tweens a fill image toward the progress it is given and, each frame
 * while loading, mirrors the fill in a percent label and a dog marker. Init hides it by zero
 * scale, ShowLoadingPanel resets and starts it, and reaching full fill raises LoadComplete once.
 */
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanelView : Panel
{
    public const string LoadComplete = "LoadComplete";

    private float loadingProgress;

    private Vector3 DogStartPostion = new Vector3(-230, 22, 0);
    private float DogMoveMaxLength = 460f;
    private float sliderDGTime = 0.5f;

    public GameObject DogPrefab;

    public Image Slider;
    public Text TextProgress;

    private Tween progressTween;

    private bool startLoad;

    public Transform LoginDownSprite;

    public void Init()
    {
        transform.localScale = Vector3.zero;

        LoginDownSprite = StrangeIocUtils.GetInstance<PopupMediator>().Canvas.Find("LoginDownSprite");
        if (LoginDownSprite != null)
        {
            LoginDownSprite.gameObject.SetActive(false);
        }
    }

    public void ShowLoadingPanel()
    {
        ResetLoadingPanel();
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        startLoad = true;
    }

    private void ResetLoadingPanel()
    {
        loadingProgress = 0;
        Slider.fillAmount = 0;
        TextProgress.text = "0%";
        DogPrefab.transform.localPosition = DogStartPostion;
    }

    private void ToLoadComplete()
    {
        Slider.DOFillAmount(1, 1).SetEase(Ease.Linear);
    }

    public void SetProgress(float progress)
    {
        loadingProgress = progress;
        if (progressTween != null)
        {
            // Killing the previous tween stops an older target from competing with the new one;
            // each call animates from the current fill to the new total over 0.5 s.
            progressTween.Kill();
        }

        progressTween = Slider.DOFillAmount(loadingProgress, sliderDGTime).SetEase(Ease.Linear);
    }

    private void Update()
    {
        if (startLoad)
        {
            if (LoginDownSprite != null)
            {
                LoginDownSprite.gameObject.SetActive(true);
            }

            TextProgress.text = Slider.fillAmount.ToString("P0");
            // The dog moves 460 units along x with the fill, e.g. fill 0.5 puts it at x = -230 +
            // 230 = 0, and full fill at 230.
            DogPrefab.transform.localPosition = DogStartPostion + new Vector3(DogMoveMaxLength * Slider.fillAmount, 0, 0);
            if (Slider.fillAmount >= 1)
            {
                eventDispatcher.Dispatch(LoadComplete);
                // Clearing startLoad stops these per-frame updates and makes ReturnStartLoad
                // false, so the mediator drops later progress events.
                startLoad = false;
            }
        }
    }

    public bool ReturnStartLoad()
    {
        return startLoad;
    }

}
