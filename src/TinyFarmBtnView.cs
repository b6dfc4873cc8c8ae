/*
 * Hall button bar view. Init routes each Unity button click to a sound event and a string-keyed
 * click event on the injected dispatcher, which TinyFarmBtnMediator listens to. Setting player
 * redraws the coin and booster text and loads the avatar from its URL. The audio toggle flips the
 * stored music state, caches it in PlayerPrefs, redraws the icon and raises ChangeMusicStateEvent
 * so the mediator starts or stops music. PlayHarvestrAnimation spawns coins that burst from a
 * plant and fly to the coin counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TinyFarmBtnView : Panel
{
    public Button DailyQuestBtn;
    public Button InviteFriendBtn;
    public Button FertilizerBtn;
    public Button CalenderBtn;
    public Button IconBtn;
    public Button TouCai;
    public Button SellPlant;
    public Text CoinCount;
    public Text BoosterCount;

    /// <summary>
    /// Event keys the mediator reads from this instance; each must differ from the others, since
    /// the dispatcher routes by key.
    /// </summary>
    [HideInInspector]
    public string ClickDailyQuestEvent = "TinyFarmUIMainView_ClickDailyQuestEvent";
    [HideInInspector]
    public string ClickInviteFirendEvent = "TinyFarmUIMainView_ClickInviteFirendEvent";
    [HideInInspector]
    public string ClickFertilizerEvent = "TinyFarmUIMainView_ClickFertilizerEvent";
    [HideInInspector]
    public string ClickCalenderEvent = "TinyFarmUIMainView_ClickCalenderEvent";
    [HideInInspector]
    public string ClickIconEvent = "TinyFarmUIMainView_ClickIconEvent";
    [HideInInspector]
    public string ClickTouCaiEvent = "TinyFarmUIMainView_ClickTouCaiEvent";
    [HideInInspector]
    public string ClickSellPlantEvent = "TinyFarmUIMainView_ClickSellPlantEvent";
    [HideInInspector]
    public string ChangeMusicStateEvent = "TinyFarmUIMainView_ChangeMusicStateEvent";


    [Inject]
    public PlayerManager playerManager { get; set; }

    [Inject]
    public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }

    private Player _player;

    [SerializeField]
    public Image _headImage;

    public Button AudioToggle;

    public Sprite Auido_On;
    public Sprite Audio_Off;

    public GameObject CompleteDailyQuestCount;
    public GameObject DownBtnGroup;

    [Inject]
    public GameDefManager gameDefManager { get; set; }

    public void Init()
    {
        DailyQuestBtn.onClick.AddListener(OnDailyQuestBtn);
        InviteFriendBtn.onClick.AddListener(OnInviteFriendBtn);
        FertilizerBtn.onClick.AddListener(OnFertilizerBtn);
        CalenderBtn.onClick.AddListener(OnCalenderBtn);
        TouCai.onClick.AddListener(OnClickTouCai);
        IconBtn.onClick.AddListener(OnClickIcon);
        SellPlant.onClick.AddListener(OnClickSellPlant);
        AudioToggle.onClick.AddListener(ChangetAudioState);
    }

    public void SetBtnState()
    {
        // The sell button shows only when redGiftState and salePlantState both equal 1; the whole
        // lower group follows redGiftState alone.
        var isOpen = gameDefManager.gameOptions.redGiftState == 1;
        DownBtnGroup.gameObject.SetActive(isOpen);
        SellPlant.gameObject.SetActive(isOpen && gameDefManager.gameOptions.salePlantState == 1);
    }

    public Player player
    {
        get { return _player; }
        // Every assignment redraws, even with the same player; a null value throws in
        // OnPlayerChanged.
        set
        {
            _player = value;
            OnPlayerChanged();
        }
    }

    private void OnPlayerChanged()
    {
        SetCoinText(player.coin);
        SetImageUrl(player.imageUrl);
        SetBoosterCount(player.energy);
    }

    private void SetCoinText(int coin)
    {
        CoinCount.text = string.Format("{0}", coin);
    }

    public void SetAudioState()
    {
        // Because this dispatches, every redraw, including the one at hall load, also makes the
        // mediator apply the music state.
        AudioToggle.GetComponent<Image>().sprite = playerManager.GetMusicState() ? Auido_On : Audio_Off;
        dispatcher.Dispatch(ChangeMusicStateEvent);
    }

    public void ChangetAudioState()
    {
        // Flips first, then caches and redraws from the new value, so PlayerPrefs and the icon
        // match playerManager.
        playerManager.SetMusicState(!playerManager.GetMusicState());
        PlayerPrefs.SetInt(PlayerManager.AudioLocalCache, playerManager.GetMusicState() ? 1 : 0);
        SetAudioState();
    }

    private void SetBoosterCount(int count)
    {
        BoosterCount.text = string.Format("{0}", count);
    }

    private void SetImageUrl(string imageUrl)
    {
        // A coroutine cannot start on an inactive object, so an inactive view skips the avatar
        // load and keeps its old image.
        if (!gameObject.activeSelf) { return; }
        StartCoroutine(LoadImage(imageUrl));
    }

    IEnumerator LoadImage(string imageUrl)
    {
        WWW www = new WWW(imageUrl);
        yield return www;
        // On a download error the old sprite stays; the WWW is disposed on both paths.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Texture2D t = www.texture;
            // The rect covers the whole texture and the pivot (0.5, 0.5) centres the sprite.
            Sprite s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
            _headImage.sprite = s;
        }
        www.Dispose();
    }

    public override void OnPause()
    {
        eventDispatcher.Dispatch(ViewClose, this);
    }

    private void OnDailyQuestBtn()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickDailyQuestEvent);
    }

    private void OnInviteFriendBtn()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickInviteFirendEvent);
    }

    private void OnFertilizerBtn()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickFertilizerEvent);
    }

    private void OnCalenderBtn()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickCalenderEvent);
    }
    private void OnClickIcon()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickIconEvent);
    }

    private void OnClickTouCai()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickTouCaiEvent);
    }

    private void OnClickSellPlant()
    {
        dispatcher.Dispatch(AudioType.ButtonSound);
        dispatcher.Dispatch(ClickSellPlantEvent);
    }
    
    public void PlayHarvestrAnimation(PlantView plant)
    {
        StartCoroutine(CoinEffect(plant.transform));
    }

    IEnumerator CoinEffect(Transform origin)
    {
        List<GameObject> coinList = new List<GameObject>();


        // Ten coins are spawned 0.01 s apart. Each pops to half scale over 0.2 s and drifts by an
        // integer offset from -50 to 49 in x and y.
        for (int i = 0; i < 10; i++)
        {
            GameObject coin = Instantiate(Resources.Load<GameObject>("TinyFarm/Prefab/CoinPrefab"));
            coin.transform.SetParent(this.transform);
            coin.transform.localScale = Vector3.zero;
            // World position is set after parenting, so each coin starts on the plant while
            // sitting under this view.
            coin.transform.position = origin.position;
            coin.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f).SetEase(Ease.OutBack);
            coin.transform.DOLocalMove(coin.transform.localPosition + new Vector3(Random.Range(-50, 50), Random.Range(-50, 50)), 0.2f);
            // Coins ignore raycasts so they do not block clicks while flying.
            coin.GetComponent<Image>().raycastTarget = false;
            coinList.Add(coin);
            yield return new WaitForSeconds(0.01f);
        }
        // Only after all ten exist do they fly to the coin counter, each over 0.5 to 1 s, and each
        // destroys itself on arrival.
        foreach (GameObject coin in coinList)
        {
            coin.transform.DOMove(CoinCount.transform.position, 0.5f + Random.Range(0f, 0.5f)).SetEase(Ease.Linear).OnComplete(() =>
            {
                Destroy(coin);
            });
        }
    }
}
