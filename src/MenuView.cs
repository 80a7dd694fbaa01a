/*
 * Looks up the menu's child UI objects by fixed hierarchy paths, attaches click handlers, and
 * turns most clicks into string events sent through the injected dispatcher. Other code calls its
 * internal update methods to push level, score, experience, item counts, wallet balance and arena
 * state back into the UI. Init must run before most other methods, because it fills the cached
 * object fields they use, and it dispatches the bomb and random-ball reset events. Shared state
 * includes the static box icon reference read by BIBTrans, the alternating position flag for the
 * circle button, and the ArenaIsOn latch that gates ArenaButtonShowState. On iPhone, the box,
 * circle, turn and arena controls depend on GameSignalManager's isIosShowBox flag: Init hides them
 * when it is off, and Open_IosBox and ResetNowCoinText show them again.
 */
using System;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : View
{
    /// <summary>
    /// Every click handler and InitData dispatch through this, so it must be set before Init runs,
    /// because Init dispatches through it at its end.
    /// </summary>
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// Listeners match on the string value, not the constant name, and several values differ from
    /// their names (Event_Click_BombBtn carries the value "Event_Click_BombBtn", while
    /// Event_Click_Start carries "Click_Start").
    /// </summary>
    internal const string Event_Click_Start = "Click_Start";

    internal const string Event_Click_ShowOverUI = "Click_ShowOverUI";

    internal const string Event_Click_SettingBtn = "Click_SettingBtn";

    internal const string Event_Click_ResetBtn = "Click_ResetBtn";

    internal const string Event_Click_ShopBtn = "Click_ShopBtn";

    internal const string Event_Click_BombBtn = "Event_Click_BombBtn";

    internal const string Event_Click_RandomBallBtn = "Event_Click_RandomBallBtn";

    internal const string Event_Click_TurnBtn = "Event_Click_TurnBtn";

    internal const string Event_ResetBombData = "Event_ResetBombData";

    internal const string Event_ResetRandomBallData = "Event_ResetRandomBallData";

    internal const string Event_OnClickBoxAdBtn = "Event_OnClickBoxAdBtn";

    internal const string Event_CheckBoxAdBtnShowTime = "Event_CheckBoxAdBtnShowTime";

    internal const string Event_OnClickToTriangleUI = "Event_OnClickToTriangleUI";

    internal const string Event_OnClickFullLevelIconBtn = "Event_OnClickFullLevelIconBtn";
    internal const string Event_SETTING_INIT = "Event_SETTING_INIT";

    internal const string Event_ArenaBtnStateChange = "Event_ArenaBtnStateChange";

    internal const string Event_Click_SHOCKBTN = "Event_Click_SHOCKBTN";
    internal const string Event_Click_MUSICBTN = "Event_Click_MUSICBTN";

    internal const string Event_ExitClick = "Event_ExitClick";

    internal const string Event_Click_RedArena = "Event_Click_RedArena";

    internal const string Event_Click_RedLottery = "Event_Click_RedLottery";

    internal const string Event_OpenRedGift = "Event_OpenRedGift";

    private GameObject startText;

    private GameObject showOverUIText;

    private GameObject leftLevelText;

    private GameObject rightLevelText;

    private GameObject settingBtn;

    private GameObject resetBtn;

    /// <summary>
    /// May be left unassigned in the scene; UpdateCurScore then finds it through the object tagged
    /// CanvasUI.
    /// </summary>
    public GameObject curScoreText;

    public GameObject bestScoreText;

    private GameObject shopBtn;

    private GameObject expBar;

    private GameObject bombBtn;

    private GameObject randomBallBtn;

    private GameObject turnBtn;

    private GameObject handImg;

    private GameObject boxBtn;

    /// <summary>
    /// Static so that BIBTrans can read it without an instance; it holds the object found by the
    /// most recent Init call.
    /// </summary>
    private static GameObject boxIconBtn;

    private GameObject armatureCircle;

    private GameObject boxLeftUpNowCoinText;

    private GameObject boxLeftDownNowCoinText;

    private GameObject fullLevelIconBtn;

    private GameObject ArenaButton;

    public GameObject showKeyBoxIcon;

    public GameObject settingUI;
    public GameObject musicBtn;
    public GameObject shockBtn;
    public GameObject rStartBtn;

    private Transform remainDiamondCountT;

    /// <summary>
    /// World position of the box icon, or Vector3.zero before Init has run or after the object is
    /// destroyed, since Unity's overloaded null check treats destroyed objects as null.
    /// </summary>
    public static Vector3 BIBTrans
    {
        get
        {
            if (boxIconBtn != null)
            {
                return boxIconBtn.transform.position;
            }
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Indexed directly by the flag passed to updateSettingUI, so each flag value must be a valid
    /// index into its list.
    /// </summary>
    public System.Collections.Generic.List<Sprite> musicSkins;
    public System.Collections.Generic.List<Sprite> shockSkins;
    public Button CloseBtn;

    /// <summary>
    /// Each Find chain throws a NullReferenceException if any named child is missing, which stops
    /// Init before any handler is attached. The box buttons must be found before their NowCoinText
    /// children, and remainDiamondCountT is found under the sibling TopUI object, so this view
    /// needs a parent that holds it.
    /// </summary>
    internal void Init()
    {
        startText = gameObject.transform.Find("ScreenAdaption_Menu_Center").Find("Center")
            .Find("StartText")
            .gameObject;

        showOverUIText = gameObject.transform.Find("ScreenAdaption_Menu_Center").Find("Center")
            .Find("ShowOverUIText")
            .gameObject;

        settingBtn = gameObject.transform.Find("ScreenAdaption_Menu_LeftUp").Find("SettingButton")
            .gameObject;

        resetBtn = gameObject.transform.Find("ScreenAdaption_Menu_RightUp").Find("RestartButton")
            .gameObject;

        // Same path as _arenaButton below: this field is used for positioning and show state, and
        // _arenaButton for the click handler and the iPhone hide.
        ArenaButton = gameObject.transform.Find("ScreenAdaption_Menu_RightUp").Find("ArenaButton")
            .gameObject;

        shopBtn = gameObject.transform.Find("ScreenAdaption_Menu_LeftUp").Find("ShopBtn")
            .gameObject;

        expBar = gameObject.transform.Find("ScreenAdaption_Menu_Up").Find("ExpProBar")
            .Find("ExpBarValue")
            .gameObject;

        bombBtn = gameObject.transform.Find("ScreenAdaption_Menu_DownRight").Find("BombBtn").gameObject;

        randomBallBtn = gameObject.transform.Find("ScreenAdaption_Menu_DownLeft").Find("RandomBallBtn")
            .gameObject;

        turnBtn = gameObject.transform.Find("ScreenAdaption_Menu_DownRight").Find("TurnBtn")
            .gameObject;

        handImg = gameObject.transform.Find("ScreenAdaption_Menu_Center").Find("Center")
            .Find("TipsHand")
            .gameObject;

        boxBtn = gameObject.transform.Find("ScreenAdaption_Menu_DownLeft").Find("BoxBtn")
            .gameObject;

        boxIconBtn = gameObject.transform.Find("ScreenAdaption_Menu_LeftUpBox").Find("BoxIconBtn")
            .gameObject;

        armatureCircle = gameObject.transform.Find("ScreenAdaption_Menu_Center").Find("CircleCon")
            .Find("CircleBtn")
            .gameObject;

        boxLeftUpNowCoinText = boxIconBtn.transform.Find("NowCoinText").gameObject;

        boxLeftDownNowCoinText = boxBtn.transform.Find("NowCoinText").gameObject;

        fullLevelIconBtn = gameObject.transform.Find("ScreenAdaption_Menu_LeftUPFull")
            .Find("FullLevelIconBtn")
            .gameObject;

        showKeyBoxIcon = gameObject.transform.Find("ScreenAdaption_Menu_Down").Find("KeyBoxKey")
            .gameObject;

        remainDiamondCountT = gameObject.transform.parent.Find("TopUI")
            .Find("ScreenAdaption_TopUI_RightUp")
            .Find("CoinCon");

        _arenaButton = transform.Find("ScreenAdaption_Menu_RightUp/ArenaButton").gameObject;

        // Each of these objects gets a new Button component here, so it needs none in the scene.
        // _arenaButton and CloseBtn use GetComponent instead, so their Button must already exist.
        startText.AddComponent<Button>().onClick.AddListener(OnClick);
        showOverUIText.AddComponent<Button>().onClick.AddListener(OnShowOverUI);
        settingBtn.AddComponent<Button>().onClick.AddListener(OnClickSettingBtn);
        resetBtn.AddComponent<Button>().onClick.AddListener(OnClickResetBtn);
        shopBtn.AddComponent<Button>().onClick.AddListener(OnClickShopBtn);
        bombBtn.AddComponent<Button>().onClick.AddListener(OnClickBombBtn);
        randomBallBtn.AddComponent<Button>().onClick.AddListener(OnClickRandomBallBtn);
        turnBtn.AddComponent<Button>().onClick.AddListener(OnClickTurnBtn);
        // The lower-left box button raises the red lottery event, not a box event.
        boxBtn.AddComponent<Button>().onClick.AddListener(OnClickRedLottery);
        // This listener is replaced whenever SetReadyToGetRedGiftBtnState runs, because that
        // method removes all listeners first.
        boxIconBtn.AddComponent<Button>().onClick.AddListener(OnClickToTriangleUI);
        fullLevelIconBtn.AddComponent<Button>().onClick.AddListener(OnClickFullLevelIconBtn);
        armatureCircle.AddComponent<Button>().onClick.AddListener(OnClickBoxAdBtn);
        // The tip hand needs an Animation component with a default clip; ShowTipsUI later shows or
        // hides it.
        handImg.GetComponent<Animation>().Play();
        musicBtn.AddComponent<Button>().onClick.AddListener(OnClickMusicBtn);
        shockBtn.AddComponent<Button>().onClick.AddListener(OnClickShockBtn);
        rStartBtn.AddComponent<Button>().onClick.AddListener(OnClickRStartdBtn);
        _arenaButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            dispatcher.Dispatch(Event_Click_RedArena);
        });
        CloseBtn.GetComponent<Button>().onClick.AddListener(OnCloseBtn);
        
        // The close button, which loads scene index 1, is visible only when VersionManager reports
        // isVersion.
        if (VersionManager.Instance.isVersion)
        {
            CloseBtn.gameObject.SetActive(true);
        }
        else
        {
            CloseBtn.gameObject.SetActive(false);
        }

        // The upper coin text stays hidden until ResetNowCoinText first runs and shows it with the
        // balance.
        boxLeftUpNowCoinText.SetActive(false);
        InitData();

        fullLevelIconBtn.SetActive(false);

        // On iPhone with isIosShowBox off, the box, circle, full-level, turn and arena controls
        // start hidden; Open_IosBox restores them once the flag is on.
        if (Application.platform == RuntimePlatform.IPhonePlayer && !GameSignalManager.getInstance().isIosShowBox)
        {
            boxBtn.SetActive(false);

            boxIconBtn.SetActive(false);

            armatureCircle.SetActive(false);

            fullLevelIconBtn.SetActive(false);

            turnBtn.SetActive(false);
            _arenaButton.SetActive(false);
        }
        // Fetched last, so RefreshArenaBtnState can read game options only after Init has
        // completed.
        gameDefManager = StrangeIocUtils.GetInstance<GameDefManager>();
    }
    
    /// <summary>
    /// Asks listeners to resend the bomb and random-ball counts, which come back through
    /// ResetBombData and ResetRandomBallData.
    /// </summary>
    private void InitData()
    {
        dispatcher.Dispatch(Event_ResetBombData);

        dispatcher.Dispatch(Event_ResetRandomBallData);
    }

    private void OnClick()
    {
        dispatcher.Dispatch(Event_Click_Start);
    }

    private void OnShowOverUI()
    {
        Debug.Log("点击了跳转结束界面的UI");

        dispatcher.Dispatch(Event_Click_ShowOverUI);
    }

    /// <summary>
    /// The two level labels are looked up on first use and cached. Example: curLevel 999 shows
    /// "999" at scale 1 on the left and "1000" at scale 0.9 on the right.
    /// </summary>
    internal void UpdateLevelShow(int curLevel)
    {
        if (leftLevelText == null)
        {
            leftLevelText = gameObject.transform.Find("ScreenAdaption_Menu_Up").Find("LastLevel")
                .Find("LastLevelText")
                .gameObject;
        }

        if (rightLevelText == null)
        {
            rightLevelText = gameObject.transform.Find("ScreenAdaption_Menu_Up").Find("NextLevel")
                .Find("NextLevelText")
                .gameObject;
        }

        leftLevelText.GetComponent<Text>().text = curLevel.ToString();

        rightLevelText.GetComponent<Text>().text = (curLevel + 1).ToString();

        ChangeLevelScale(curLevel.ToString(), leftLevelText);

        ChangeLevelScale((curLevel + 1).ToString(), rightLevelText);
    }

    private void OnClickSettingBtn()
    {
        dispatcher.Dispatch(Event_Click_SettingBtn);
    }

    /// <summary>
    /// The restart button only toggles the settings panel. The reset event itself comes from
    /// rStartBtn in OnClickRStartdBtn, which also closes the panel.
    /// </summary>
    private void OnClickResetBtn()
    {
        settingUI.SetActive(!settingUI.activeSelf);
    }
   
    private void OnClickMusicBtn()
    {
        dispatcher.Dispatch(Event_Click_MUSICBTN);
    }

    private void OnClickShockBtn()
    {
        dispatcher.Dispatch(Event_Click_SHOCKBTN);
    }

    private void OnClickRStartdBtn()
    {
        dispatcher.Dispatch(Event_Click_ResetBtn);
        settingUI.SetActive(false);
        
    }
    /// <summary>
    /// If the field is unset, it is found under the CanvasUI-tagged object's Menu child, and a Text
    /// component is added if the object lacks one. Any exception, such as no tagged object
    /// existing, is caught and logged, so the displayed score stays as it was.
    /// </summary>
    internal void UpdateCurScore(int curScore)
    {
        Debug.Log("UpdateCurScore" + curScore);
        try
        {
            if (curScoreText == null)
            {
                Debug.Log("UpdateCurScore curScoreText isnull");
                curScoreText = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("Menu")
                    .Find("ScreenAdaption_Menu_Up")
                    .Find("CurScore")
                    .Find("CurScoreText")
                    .gameObject;
            }
            if(curScoreText != null)
            {
                Debug.Log("UpdateCurScore#curScoreText == null");
                if (curScoreText.GetComponent<Text>() != null)
                {
                    Debug.Log("UpdateCurScore - curScoreText");
                    curScoreText.GetComponent<Text>().text = Util.NumToString(curScore);
                }
                else
                {
                    curScoreText.AddComponent<Text>();
                    Debug.Log("UpdateCurScore - AddComponent");
                    curScoreText.GetComponent<Text>().text = Util.NumToString(curScore);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("UpdateCurScore e"+ e);
        }
    }
    
    /// <summary>
    /// Same lookup, add-Text fallback and catch-and-log behavior as UpdateCurScore, but for the
    /// BestScore path.
    /// </summary>
    internal void UpdateBestScore(int bestScore)
    {
        try
        {
            Debug.Log("UpdateBestScore" + bestScore);
            if (bestScoreText == null)
            {
                Debug.Log("bestScoreText bestScoreText isnull");
                bestScoreText = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("Menu")
                    .Find("ScreenAdaption_Menu_Up")
                    .Find("BestScore")
                    .Find("BestScoreText")
                    .gameObject;
            }
            if (bestScoreText != null)
            {
                if (bestScoreText.GetComponent<Text>() == null)
                {
                    bestScoreText.AddComponent<Text>();
                    Debug.Log("UpdateBestScore - AddComponent");
                    bestScoreText.GetComponent<Text>().text = Util.NumToString(bestScore);
                }
                else
                {
                    Debug.Log("UpdateBestScore - bestScoreText");
                    bestScoreText.GetComponent<Text>().text = Util.NumToString(bestScore);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("UpdateBestScore e" + e);
        }
    }

    private void OnClickShopBtn()
    {
        dispatcher.Dispatch(Event_Click_ShopBtn);
    }


    /// <summary>
    /// expBar must carry an Image, and GetExpBarFillAmount reads the same fillAmount back.
    /// </summary>
    internal void UpdateExpValue(float value)
    {
        Mathf.Clamp(value, 0, 1);

        expBar.GetComponent<Image>().fillAmount = value;
    }

    internal float GetExpBarFillAmount()
    {
        return expBar.GetComponent<Image>().fillAmount;
    }

    private void OnClickBombBtn()
    {
        dispatcher.Dispatch(Event_Click_BombBtn);
    }

    private void OnClickRandomBallBtn()
    {
        dispatcher.Dispatch(Event_Click_RandomBallBtn);
    }

    private void OnClickTurnBtn()
    {
        dispatcher.Dispatch(Event_Click_TurnBtn);
    }

    /// <summary>
    /// The circle is hidden between the two dispatches, so a later ShowBoxAdBtn(true) finds it
    /// inactive and moves it to its other position.
    /// </summary>
    private void OnClickBoxAdBtn()
    {
        dispatcher.Dispatch(Event_OnClickBoxAdBtn);

        armatureCircle.SetActive(false);

        dispatcher.Dispatch(Event_CheckBoxAdBtnShowTime);
    }

    /// <summary>
    /// Flipped on each reshow. Starting at true, the first ShowBoxAdBtn(true) sets it to false (y
    /// -250, BoxIconUpPath), and the next reshow after a hide sets it to true (y -588,
    /// BoxIconPath).
    /// </summary>
    private bool isRedPosDown = true;

    internal void ShowTipsUI(bool isShow)
    {
        handImg.SetActive(isShow);
    }

    /// <summary>
    /// A positive count shows the count badge, for example "X3" for 3; zero or a negative count
    /// shows the ad badge instead.
    /// </summary>
    internal void ResetBombData(int num)
    {
        if (num > 0)
        {
            bombBtn.transform.Find("BombBtnTipsBg").gameObject.SetActive(true);

            bombBtn.transform.Find("BombBtnTipsAd").gameObject.SetActive(false);

            bombBtn.transform.Find("BombBtnTipsBg").Find("BombBtnTipsText").GetComponent<Text>().text =
                "X" + num;
        }
        else
        {
            bombBtn.transform.Find("BombBtnTipsBg").gameObject.SetActive(false);

            bombBtn.transform.Find("BombBtnTipsAd").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same badge logic as ResetBombData, applied to the random-ball button's children.
    /// </summary>
    internal void ResetRandomBallData(int num)
    {
        if (num > 0)
        {
            randomBallBtn.transform.Find("RandomBallTipsBg").gameObject.SetActive(true);

            randomBallBtn.transform.Find("RandomBallTipsAd").gameObject.SetActive(false);

            randomBallBtn.transform.Find("RandomBallTipsBg").Find("RandomBallTipsText").GetComponent<Text>()
                .text = "X" + num;
        }
        else
        {
            randomBallBtn.transform.Find("RandomBallTipsBg").gameObject.SetActive(false);

            randomBallBtn.transform.Find("RandomBallTipsAd").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Repeated true calls while the circle is visible change nothing. Only a show from the hidden
    /// state flips isRedPosDown, moves the circle's parent and picks the matching clip.
    /// </summary>
    internal void ShowBoxAdBtn(bool value)
    {
        if (value)
        {
            if (armatureCircle.activeSelf != true)
            {
                isRedPosDown = !isRedPosDown;

                Vector3 vec = armatureCircle.transform.parent.localPosition;

                if (isRedPosDown)
                {
                    vec.y = -588f;

                    armatureCircle.GetComponent<Animation>().clip =
                        armatureCircle.GetComponent<Animation>().GetClip("BoxIconPath");
                }
                else
                {
                    vec.y = -250f;

                    armatureCircle.GetComponent<Animation>().clip =
                        armatureCircle.GetComponent<Animation>().GetClip("BoxIconUpPath");
                }

                armatureCircle.transform.parent.localPosition = vec;
                armatureCircle.SetActive(true);
            }
        }
        else
        {
            armatureCircle.SetActive(false);
        }
    }

    private void OnClickToTriangleUI()
    {
        dispatcher.Dispatch(Event_OnClickToTriangleUI);
    }
    
    private void OnClickRedLottery()
    {
        dispatcher.Dispatch(Event_Click_RedLottery);
    }

    /// <summary>
    /// When state is true, the waitToTake3 sprite is loaded, the coin text is collapsed by zero
    /// scale, and clicks raise Event_OpenRedGift. When false, the normal icon, scale one and the
    /// triangle UI click are restored. Scale is used instead of SetActive, so ResetNowCoinText's
    /// activeSelf checks do not undo it.
    /// </summary>
    internal void SetReadyToGetRedGiftBtnState(bool state)
    {
        boxIconBtn.transform.Find("RedGiftIcon").GetComponent<Image>().sprite =
            Resources.Load("MyImg/UI/MenuUI/" + (state ? "waitToTake3" : "RedGiftNewIcon"), typeof(Sprite))
                as Sprite;
        
        boxIconBtn.transform.Find("RedGiftIcon").GetComponent<Image>().SetNativeSize();

        // Resources.Load needs both sprites under a Resources folder at MyImg/UI/MenuUI;
        // SetNativeSize then resizes the icon to the loaded sprite.
        boxIconBtn.transform.Find("NowCoinText").localScale = state ? Vector3.zero : Vector3.one;

        boxIconBtn.GetComponent<Button>().onClick.RemoveAllListeners();

        if (state)
        {
            boxIconBtn.GetComponent<Button>().onClick.AddListener(() => { dispatcher.Dispatch(Event_OpenRedGift); });
        }
        else
        {
            boxIconBtn.GetComponent<Button>().onClick.AddListener(OnClickToTriangleUI);
        }
    }

    /// <summary>
    /// Shows both coin texts and writes the wallet balance padded to two decimals, then refreshes
    /// the arena button. Examples: "12" becomes "12.00", "12.5" becomes "12.50", and "12.345" is
    /// left unchanged.
    /// </summary>
    internal void ResetNowCoinText(Model model)
    {
        if (boxLeftUpNowCoinText.activeSelf != true)
        {
            boxLeftUpNowCoinText.SetActive(true);
        }

        if (boxLeftDownNowCoinText.activeSelf != true)
        {
            boxLeftDownNowCoinText.SetActive(true);
        }

        // The box icon is shown on every platform except iPhone with isIosShowBox off.
        if ((Application.platform == RuntimePlatform.IPhonePlayer && GameSignalManager.getInstance().isIosShowBox) ||
            (Application.platform != RuntimePlatform.IPhonePlayer))
        {
            if (boxIconBtn.activeSelf != true)
            {
                boxIconBtn.SetActive(true);
            }
        }

        string str = model.myEat.wallet.balance.ToString();

        string[] strSplit = str.Split('.');

        if (strSplit.Length == 1)
            str = str + ".00";
        
        else if (strSplit[1].Length == 1)
            str = str + "0";

        boxLeftUpNowCoinText.GetComponent<Text>().text = str;

        boxLeftDownNowCoinText.GetComponent<Text>().text = str;
        
        RefreshArenaBtnState(model);
    }

    private GameDefManager gameDefManager;
    /// <summary>
    /// Acts only when isIosShowBox is on. The arena opens if the saved key exists, if it is already
    /// open, or if the balance reaches game option 9001, and in that last case the key is saved so
    /// later runs open it at once. Opening aligns the arena button's world y with the box icon. A
    /// null model is fetched from the container, which is how Open_IosBox calls it.
    /// </summary>
    private void RefreshArenaBtnState(Model model)
    {
        if (model == null)
        {
            model = StrangeIocUtils.GetInstance<Model>();
        }

        if (GameSignalManager.getInstance().isIosShowBox)
        {
            if (PlayerPrefs.HasKey("NewSkinBall2K_OpenArenaBtn") || ArenaIsOn)
            {
                ArenaIsOn = true;

                ArenaButton.transform.position =
                    new Vector3(ArenaButton.transform.position.x, boxIconBtn.transform.position.y,
                        ArenaButton.transform.position.z);

                ArenaButtonShowState(true);
            }
            else if (model.myEat.wallet.balance >=gameDefManager.GetGameOptionInt( 9001))
            {
                ArenaIsOn = true;

                ArenaButton.transform.position =
                    new Vector3(ArenaButton.transform.position.x, boxIconBtn.transform.position.y,
                        ArenaButton.transform.position.z);

                ArenaButtonShowState(true);

                // HasKey is the only check made on this key, so the stored 0 simply marks the key
                // as present.
                PlayerPrefs.SetInt("NewSkinBall2K_OpenArenaBtn", 0);
            }
        }
    }

    /// <summary>
    /// Once set, nothing in this class sets it back to false.
    /// </summary>
    private bool ArenaIsOn = false;

    /// <summary>
    /// Uses activeInHierarchy, so it also returns false when an ancestor is inactive.
    /// </summary>
    public bool ReturnRedGiftActiveState()
    {
        if (boxIconBtn == null)
        {
            return false;
        }

        return boxIconBtn.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Does nothing until ArenaIsOn is set; after that, the arena button and the coin counter are
    /// always shown in opposite states.
    /// </summary>
    public void ArenaButtonShowState(bool state)
    {
        if (ArenaIsOn)
        {
            ArenaButton.gameObject.SetActive(state);

            remainDiamondCountT.gameObject.SetActive(!state);
        }
    }

    /// <summary>
    /// Shrinks long level numbers by digit count: up to 3 digits gives scale 1, 4 gives 0.9, 5
    /// gives 0.7, and more gives 0.6, with z kept at 1.
    /// </summary>
    private void ChangeLevelScale(string str, GameObject obj)
    {
        if (str.Length <= 3)
        {
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
        else if (str.Length == 4)
        {
            obj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        }
        else if (str.Length == 5)
        {
            obj.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else
        {
            obj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        }
    }

    private void OnClickFullLevelIconBtn()
    {
        dispatcher.Dispatch(Event_OnClickFullLevelIconBtn);
    }

    internal void ShowKeyBoxIcon(bool visible)
    {
        showKeyBoxIcon.SetActive(visible);
    }

    /// <summary>
    /// On iPhone with the flag on, the box and turn buttons are shown only while the random-ball
    /// button is inactive, and the box icon is always shown.
    /// </summary>
    internal void Open_IosBox()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer &&
            GameSignalManager.getInstance().isIosShowBox)
        {
            boxBtn.SetActive(!randomBallBtn.activeSelf);

            boxIconBtn.SetActive(true);

            turnBtn.SetActive(!randomBallBtn.activeSelf);
            RefreshArenaBtnState(null);
        }
    }

    /// <summary>
    /// Each flag selects a sprite by index, so 0 selects the first skin. The Image checks use
    /// Unity's bool conversion, which is false when the component is missing.
    /// </summary>
    public void updateSettingUI(int musicflog, int shockflag)
    {
        Image musicImage = this.musicBtn.GetComponent<Image>();
        if (musicImage && musicSkins != null)
        {
            musicImage.sprite = this.musicSkins[musicflog];
        }
        Image shockImage = this.shockBtn.GetComponent<Image>();
        if (shockImage && this.shockBtn != null)
        {
            shockImage.sprite = this.shockSkins[shockflag];
        }
    }

    private GameObject _arenaButton;

    /// <summary>
    /// Loads the scene at build index 1, which replaces the current scene and this menu with it.
    /// </summary>
    private void OnCloseBtn()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
    
}
