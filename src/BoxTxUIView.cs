/*
 * Drives the withdrawal panel: a list of withdrawal options, a rules-agreement toggle, a form for
 * account, name and phone, a success panel, an order-history popup, and a social-account profile
 * area. Init must run first, because it finds every child object, adds buttons and sets the
 * default text keys. After that, a mediator pushes data in through InitValue, ShowInputCon,
 * ShowGetNowCoinSuccCon and ShowHistoryCon. User actions go back out as the string events below,
 * sent through the injected dispatcher. choiceNumInt is the selected option's index; InitValue and
 * ResetChoiceItem write it, and ShowInputCon reads it.
 */
using System.Collections;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class BoxTxUIView : View
{
    /// <summary>
    /// Event names sent through the dispatcher. The listening side must use the same strings, so
    /// changing a value breaks that link without any compile error.
    /// </summary>
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_ResetInfo = "Event_ResetInfo";
    internal const string Event_OnClickHistoryBtn = "Event_OnClickHistoryBtn";
    internal const string Event_OnClickGetNowCoinBtn = "Event_OnClickGetNowCoinBtn";
    internal const string Event_OnClickLookUserRule = "Event_OnClickLookUserRule";
    internal const string Event_OnClickSendOrderBtn = "Event_OnClickSendOrderBtn";
    internal const string Event_SetArenaStateOFF = "Event_SetArenaStateOFF";
    internal const string Event_SetArenaStateON = "Event_SetArenaStateON";
    internal const string Event_OnClickConnectSocial = "Event_OnClickConnectSocial";

    private GameObject CloseBtnUI;
    private GameObject curTriangleUINumText;
    private GameObject itemObj;
    private GameObject itemCon;
    private GameObject agreeRuleUIBtn;
    private GameObject nowCoinHistoryBtn;
    private GameObject getNowCoinBtn;
    private GameObject tipsTextFabs;
    private GameObject tipsTextCon;
    private GameObject userRuleBtn;
    private GameObject inputInfoCon;
    private GameObject inputConNameText;
    public GameObject NumNumInput;
    public GameObject nameInput;
    public GameObject phoneNumInput;
    private GameObject sendOrderBtn;
    private GameObject succViewGetSuccCon;
    private GameObject succViewOrderNumText;
    private GameObject succViewAccountTitle;
    private GameObject succViewSmallNumNumText;
    private GameObject succViewExplain1;
    private GameObject succViewExplain2;
    private GameObject historyCon;
    private GameObject historyBg;
    private GameObject historyItem;
    private GameObject historyCloseBtn;
    private GameObject historyNoTipsText;
    private GameObject historyScroll;
    private GameObject historyContent;
    /// <summary>
    /// Highlight colour for the selected option and for type-1 options. It is parsed in Init, and
    /// the serialized value is overwritten whenever the parse succeeds.
    /// </summary>
    public Color choiceTextUIColor;
    private Color noChoiceTextColor;
    /// <summary>
    /// Index into the wallet's withdrawalOpts for the selected option. InitValue resets it to 0,
    /// and ShowInputCon uses it to look up the amount.
    /// </summary>
    public int choiceNumInt;

    /// <summary>
    /// These serialized references must be set on the prefab in the editor. Init reads
    /// socialUserProfile and connectSocialButton directly, with no null check.
    /// </summary>
    [SerializeField]
    private GameObject hb3Channel;
    [SerializeField]
    private GameObject hb3Account;
    [SerializeField]
    private GameObject withdrawOptions;
    [SerializeField]
    private GameObject socialUserProfile;
    private Text socialUserNickname;
    private RawImage socialUserImage;
    [SerializeField]
    private Button connectSocialButton;

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// Call this once, before any other method. Each call adds new Button components and listeners
    /// to the same objects.
    /// </summary>
    internal void Init()
    {
        ColorUtility.TryParseHtmlString("#F57D20", out choiceTextUIColor);
        ColorUtility.TryParseHtmlString("#87501A", out noChoiceTextColor);
        tipsTextFabs = Util.GetObjPrefabs("TipsText", "MyPrefabs/TopUI/TipsText");
        historyItem = Util.GetObjPrefabs("TriangleHistoryItem", "MyPrefabs/TriangleUI/TriangleHistoryItem");
        CloseBtnUI = gameObject.transform.Find("ScreenAdaption_Triangle_LeftUp").Find("BackBtn").gameObject;

        GameObject center = gameObject.transform.Find("ScreenAdaption_Triangle_Center").gameObject;
        curTriangleUINumText = center.transform.Find("TriangleNumCon").Find("CurTriangleNumText").gameObject;
        itemCon = center.transform.Find("WithdrawOptions/Scroll View").Find("Viewport").Find("Content").gameObject;
        agreeRuleUIBtn = center.transform.Find("UserRuleCon").Find("RightBg").gameObject;
        nowCoinHistoryBtn = center.transform.Find("TriangleNumCon").Find("TriangleHistory").gameObject;
        getNowCoinBtn = center.transform.Find("GetBtn").gameObject;
        tipsTextCon = center.transform.Find("TipsCon").gameObject;
        userRuleBtn = center.transform.Find("UserRuleCon").Find("RuleBtn").gameObject;
        inputInfoCon = center.transform.Find("InfoCon").gameObject;
        inputConNameText = inputInfoCon.transform.Find("Name").gameObject;
        NumNumInput = inputInfoCon.transform.Find("DownBg").Find("NumNum").gameObject;
        nameInput = inputInfoCon.transform.Find("DownBg").Find("TrueName").gameObject;
        phoneNumInput = inputInfoCon.transform.Find("DownBg").Find("PhoneNum").gameObject;
        sendOrderBtn = inputInfoCon.transform.Find("SureBtn").gameObject;
        succViewGetSuccCon = center.transform.Find("GetSuccCon").gameObject;
        succViewOrderNumText = succViewGetSuccCon.transform.Find("CenterBg").Find("YourOderNumText").gameObject;
        succViewAccountTitle = succViewGetSuccCon.transform.Find("CenterBg").Find("zhifu").gameObject;
        succViewSmallNumNumText = succViewGetSuccCon.transform.Find("CenterBg").Find("SmallNumNumText").gameObject;
        succViewExplain1 = succViewGetSuccCon.transform.Find("DownBg/Explain1").gameObject;
        succViewExplain2 = succViewGetSuccCon.transform.Find("DownBg/Explain2").gameObject;
        // Must come after the success-panel lookups above, because it writes text into those
        // objects; the call sets the default text keys.
        SetGetNowCoinHbType(false);

        historyCon = gameObject.transform.Find("ScreenAdaption_Triangle_Center_History").Find("HistooryCon").gameObject;
        historyBg = gameObject.transform.Find("HistoryBg").gameObject;
        historyCloseBtn = historyCon.transform.Find("CloseBtn").gameObject;
        historyNoTipsText = historyCon.transform.Find("NoHistoryTipsText").gameObject;
        historyScroll = historyCon.transform.Find("ValueBg").Find("Scroll View").gameObject;
        historyContent = historyScroll.transform.Find("Viewport").Find("Content").gameObject;
        itemObj = Util.GetObjPrefabs("TriangleItem", "MyPrefabs/TriangleUI/TriangleItem");

        CloseBtnUI.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);
        agreeRuleUIBtn.AddComponent<Button>().onClick.AddListener(OnClickAgreeRuleBtn);
        nowCoinHistoryBtn.AddComponent<Button>().onClick.AddListener(OnClickHistoryBtn);
        getNowCoinBtn.AddComponent<Button>().onClick.AddListener(OnClickGetNowCoinBtn);
        userRuleBtn.AddComponent<Button>().onClick.AddListener(OnClickLookUserRule);
        sendOrderBtn.AddComponent<Button>().onClick.AddListener(OnClickSendOrderBtn);
        historyCloseBtn.AddComponent<Button>().onClick.AddListener(CloseHistoryCon);
        // Empties the option container. InitValue creates fresh items from the prefab only when
        // the container has no children.
        Mmo.GuiUtils.DestroyChildren(itemCon);

        // These lookups have to finish before SetSocialState runs below, since that method writes
        // to socialUserNickname.
        socialUserNickname = socialUserProfile.transform.Find("nickname").GetComponent<Text>();
        socialUserImage = socialUserProfile.transform.Find("imageUrl").GetComponent<RawImage>();
        SetSocialState(false, null, null);
        SetSocialUserEnabled(false);
        connectSocialButton.onClick.AddListener(() =>
        {
            dispatcher.Dispatch(Event_OnClickConnectSocial);
        });
    }

    /// <summary>
    /// Showing the panel asks for fresh data (ResetInfo) and turns arena state off. Hiding it turns
    /// arena state back on. When the gift box panel is open, hiding also measures that panel's ad
    /// background rect in Android screen space.
    /// </summary>
    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            dispatcher.Dispatch(Event_ResetInfo);
        }
        if (visible)
        {
            dispatcher.Dispatch(Event_SetArenaStateOFF);
            return;
        }
        dispatcher.Dispatch(Event_SetArenaStateON);
        if (GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxGiftUI").gameObject.activeSelf)
        {
            GameObject adBg = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxGiftUI").Find("BoxGiftUICenter").Find("DownCon").Find("ADCon").Find("bg").Find("adBg").gameObject;
            Canvas canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
            Mmo.GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), canvas, Camera.main, Mmo.GuiUtils.SpaceType.AndroidScreen);
        }
    }

    /// <summary>
    /// Closes the innermost open layer first, so one press closes the success panel, the next
    /// closes the form, and only then is the close event sent.
    /// </summary>
    private void OnClickCloseBtn()
    {
        if (succViewGetSuccCon.activeSelf)
        {
            succViewGetSuccCon.SetActive(false);
            return;
        }
        if (inputInfoCon.activeSelf)
        {
            inputInfoCon.SetActive(false);
            return;
        }
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }

    /// <summary>
    /// On the first call (empty container) it creates one item per option, giving item i a
    /// BoxTxItem with id i. On later calls it reuses the existing children and hides any beyond the
    /// option count. For example, with 4 children and 3 options, child 3 is hidden. Either way, the
    /// method ends by selecting the first item. The container must therefore have at least one
    /// child by the end.
    /// </summary>
    internal void InitValue(ScBallGetMyEat info)
    {
        curTriangleUINumText.transform.parent.Find("NumText").GetComponent<Text>().text = info.wallet.balance.ToString();
        if (itemCon.transform.childCount <= 0)
        {
            for (int i = 0; i < info.wallet.withdrawalOpts.Count; i++)
            {
                PsBallKnapsackOpt opt = info.wallet.withdrawalOpts[i];
                GameObject item = Object.Instantiate<GameObject>(itemObj);
                item.transform.Find("TriangleLevelText").GetComponent<I18nedText>().SetParams(new object[] { opt.amount.ToString() });
                // Type 0 is drawn unselected with no new-user tip. Type 1 gets the tip plus the
                // highlighted background and colour. Any other type keeps the prefab's defaults.
                if (opt.type == 0)
                {
                    item.transform.Find("NewUserTips").gameObject.SetActive(false);
                    item.transform.Find("Bg").gameObject.SetActive(false);
                    item.transform.Find("TriangleLevelText").GetComponent<Text>().color = noChoiceTextColor;
                    item.transform.Find("ChoiceImg").gameObject.SetActive(false);
                }
                else if (opt.type == 1)
                {
                    item.transform.Find("NewUserTips").gameObject.SetActive(true);
                    item.transform.Find("Bg").gameObject.SetActive(true);
                    item.transform.Find("TriangleLevelText").GetComponent<Text>().color = choiceTextUIColor;
                    item.transform.Find("ChoiceImg").gameObject.SetActive(false);
                }
                // SetParent keeps the world transform, so local z and scale are reset afterwards
                // to fit the layout.
                item.transform.SetParent(itemCon.transform);
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0f);
                item.transform.localScale = Vector3.one;
                item.AddComponent<BoxTxItem>().id = i;
            }
        }
        else
        {
            for (int i = 0; i < itemCon.transform.childCount; i++)
            {
                Transform child = itemCon.transform.GetChild(i);
                child.gameObject.SetActive(i < info.wallet.withdrawalOpts.Count);
                if (i >= info.wallet.withdrawalOpts.Count)
                {
                    continue;
                }
                // Reused items are all set back to unselected first. Type only controls the
                // new-user tip here, unlike the creation branch.
                child.Find("Bg").gameObject.SetActive(false);
                child.Find("TriangleLevelText").GetComponent<I18nedText>().SetParams(new object[] { info.wallet.withdrawalOpts[i].amount.ToString() });
                child.Find("TriangleLevelText").GetComponent<Text>().color = noChoiceTextColor;
                child.Find("ChoiceImg").gameObject.SetActive(false);
                if (info.wallet.withdrawalOpts[i].type == 0)
                {
                    child.Find("NewUserTips").gameObject.SetActive(false);
                }
                else if (info.wallet.withdrawalOpts[i].type == 1)
                {
                    child.Find("NewUserTips").gameObject.SetActive(true);
                }
            }
        }
        // Always selects option 0, overriding any highlight from the type-1 styling above.
        Transform first = itemCon.transform.GetChild(0);
        first.Find("Bg").gameObject.SetActive(true);
        first.Find("TriangleLevelText").GetComponent<Text>().color = choiceTextUIColor;
        first.Find("ChoiceImg").gameObject.SetActive(true);
        choiceNumInt = 0;
    }

    /// <summary>
    /// Clears the selected look on every item whose BoxTxItem id differs from idNum and records
    /// idNum as the choice. The item with id idNum is left as it is.
    /// </summary>
    public void ResetChoiceItem(int idNum)
    {
        for (int i = 0; i < itemCon.transform.childCount; i++)
        {
            Transform child = itemCon.transform.GetChild(i);
            if (child.GetComponent<BoxTxItem>().id != idNum)
            {
                child.Find("Bg").gameObject.SetActive(false);
                child.Find("TriangleLevelText").GetComponent<Text>().color = noChoiceTextColor;
                child.Find("ChoiceImg").gameObject.SetActive(false);
            }
        }
        choiceNumInt = idNum;
    }

    /// <summary>
    /// Toggles the check mark. Its active state is the agreement flag that OnClickGetNowCoinBtn
    /// reads.
    /// </summary>
    private void OnClickAgreeRuleBtn()
    {
        GameObject right = agreeRuleUIBtn.transform.Find("Right").gameObject;
        right.SetActive(!right.activeSelf);
    }

    private void OnClickHistoryBtn()
    {
        dispatcher.Dispatch(Event_OnClickHistoryBtn);
    }

    /// <summary>
    /// Sends the withdraw request only while the agreement check mark is visible; otherwise it
    /// shows a hint instead.
    /// </summary>
    private void OnClickGetNowCoinBtn()
    {
        if (agreeRuleUIBtn.transform.Find("Right").gameObject.activeSelf)
        {
            dispatcher.Dispatch(Event_OnClickGetNowCoinBtn);
            return;
        }
        Tips("Triangle_Agree");
    }

    /// <summary>
    /// Spawns a localized floating hint under tipsTextCon and plays its animation. iTween moves it
    /// to (0,1,0) in world space over 1.2 s.
    /// </summary>
    internal void Tips(string key)
    {
        GameObject tips = Object.Instantiate<GameObject>(tipsTextFabs);
        tips.GetComponent<I18nedText>().SetMessage(key, null);
        tips.transform.SetParent(tipsTextCon.transform);
        tips.transform.localScale = Vector3.one;
        tips.transform.localPosition = Vector3.zero;
        iTween.MoveTo(tips, iTween.Hash(
            "position", new Vector3(0f, 1f, 0f),
            "easetype", iTween.EaseType.easeInQuad,
            "time", 1.2f,
            "oncomplete", "TipsOver",
            "oncompleteparams", tips,
            "oncompletetarget", gameObject));
        tips.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Reached only through the iTween oncomplete callback set in Tips.
    /// </summary>
    private void TipsOver(GameObject gameObj)
    {
        Object.Destroy(gameObj);
    }

    private void OnClickLookUserRule()
    {
        dispatcher.Dispatch(Event_OnClickLookUserRule);
    }

    /// <summary>
    /// Opens the form with the selected option's amount and clears all three fields. Placeholders
    /// are re-enabled so empty fields show their prompts. choiceNumInt must be a valid index into
    /// model.myEat.wallet.withdrawalOpts.
    /// </summary>
    internal void ShowInputCon(Model model)
    {
        inputInfoCon.SetActive(true);
        inputConNameText.GetComponent<I18nedText>().SetParams(new object[] { model.myEat.wallet.withdrawalOpts[choiceNumInt].amount });
        NumNumInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        NumNumInput.GetComponent<InputField>().text = "";
        nameInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        nameInput.GetComponent<InputField>().text = "";
        phoneNumInput.transform.Find("Placeholder").GetComponent<Text>().enabled = true;
        phoneNumInput.GetComponent<InputField>().text = "";
    }

    /// <summary>
    /// Checks run in order, and the first failure shows its hint and stops. A phone entry shorter
    /// than 11 characters is rejected, for example "1234567890" (10). Only the length is checked,
    /// not the characters. The event itself carries no data.
    /// </summary>
    private void OnClickSendOrderBtn()
    {
        if (NumNumInput.GetComponent<InputField>().text == "")
        {
            Tips("Triangle_PleaseInputNumNum");
            return;
        }
        if (nameInput.GetComponent<InputField>().text == "")
        {
            Tips("Triangle_PleaseInputName");
            return;
        }
        if (phoneNumInput.GetComponent<InputField>().text == "")
        {
            Tips("Triangle_PleaseInputPhoneNum");
            return;
        }
        if (phoneNumInput.GetComponent<InputField>().text.Length < 11)
        {
            Tips("Triangle_TruePhoneNum");
            return;
        }
        dispatcher.Dispatch(Event_OnClickSendOrderBtn);
    }

    /// <summary>
    /// Picks one of two index-aligned key sets and writes key i into target i. The ?. skips any
    /// target without an I18nedText. When true, the account title and account text are also hidden.
    /// </summary>
    internal void SetGetNowCoinHbType(bool wxHbType = false)
    {
        string[] defaultKeys = new string[] { "CashUI_Zhifu", "CashUI_ZhifuNum", "CashUI_GetExplain1", "CashUI_GetExplain2" };
        string[] wxKeys = new string[] { "CashUI_Wx_Zhifu", "CashUI_Wx_ZhifuNum", "CashUI_Wx_GetExplain1", "CashUI_Wx_GetExplain2" };
        GameObject[] targets = new GameObject[] { succViewAccountTitle, succViewSmallNumNumText, succViewExplain1, succViewExplain2 };
        string[] keys = wxHbType ? wxKeys : defaultKeys;
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].GetComponent<I18nedText>()?.SetMessage(keys[i], System.Array.Empty<object>());
        }
        succViewAccountTitle.SetActive(!wxHbType);
        succViewSmallNumNumText.SetActive(!wxHbType);
    }

    /// <summary>
    /// Swaps the form for the success panel and rebuilds the option list from the model, which
    /// resets the selection to option 0. A null order id or account shows as empty text.
    /// </summary>
    internal void ShowGetNowCoinSuccCon(PsKnapsackOrder data, Model model)
    {
        succViewGetSuccCon.SetActive(true);
        inputInfoCon.SetActive(false);
        InitValue(model.myEat);
        succViewOrderNumText.GetComponent<Text>().text = data.id ?? "";
        succViewSmallNumNumText.GetComponent<I18nedText>().SetParams(new object[] { data.alipayAccount ?? "" });
    }

    /// <summary>
    /// With no orders, it shows the empty-state text, hides the list and returns without touching
    /// old items.
    /// </summary>
    internal void ShowHistoryCon(ScKnapsackOrdersHistory payload)
    {
        historyBg.SetActive(true);
        historyCon.SetActive(true);
        if (payload.orders.Count == 0)
        {
            historyNoTipsText.SetActive(true);
            historyScroll.SetActive(false);
            return;
        }
        historyNoTipsText.SetActive(false);
        historyScroll.SetActive(true);

        // Scrolls back to the top before the list is refilled.
        Vector3 contentPos = historyContent.GetComponent<RectTransform>().localPosition;
        contentPos.y = 0f;
        historyContent.GetComponent<RectTransform>().localPosition = contentPos;

        Vector2 contentSize = historyContent.GetComponent<RectTransform>().sizeDelta;
        // Each row is 170 units tall with 20-unit gaps. For example, 3 orders give 3*170 + 2*20 =
        // 550.
        contentSize.y = payload.orders.Count * 170 + (payload.orders.Count - 1) * 20;
        historyContent.GetComponent<RectTransform>().sizeDelta = contentSize;

        // Fewer than 3 rows fit without scrolling, so vertical scrolling is turned off.
        if (payload.orders.Count < 3)
        {
            historyScroll.GetComponent<ScrollRect>().vertical = false;
        }
        else
        {
            historyScroll.GetComponent<ScrollRect>().vertical = true;
        }

        // Object.Destroy takes effect at the end of the frame, so childCount stays the same while
        // this loop runs and every old row is reached.
        for (int i = 0; i < historyContent.transform.childCount; i++)
        {
            Object.Destroy(historyContent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < payload.orders.Count; i++)
        {
            GameObject item = Object.Instantiate<GameObject>(historyItem);
            item.transform.parent = historyContent.transform;
            item.transform.Find("BgUp").Find("OrderNumText").GetComponent<I18nedText>().SetParams(new object[] { payload.orders[i].id.ToString() });
            item.transform.Find("BgDown").Find("DateText").GetComponent<I18nedText>().SetParams(new object[] { payload.orders[i].createdAt.ToString() });
            item.transform.Find("BgDown").Find("NowCoinNumText").GetComponent<I18nedText>().SetParams(new object[] { payload.orders[i].amount.ToString() });
            item.transform.localScale = Vector3.one;
        }
    }

    private void CloseHistoryCon()
    {
        historyBg.SetActive(false);
        historyCon.SetActive(false);
    }

    /// <summary>
    /// Connected: hides the connect button, shows the nickname and starts the avatar load.
    /// Disconnected: only swaps the visibility back, leaving the old nickname and texture in place.
    /// </summary>
    public void SetSocialState(bool connected, string nickname = null, string imageUrl = null)
    {
        if (connected)
        {
            connectSocialButton.gameObject.SetActive(false);
            socialUserProfile.SetActive(true);
            socialUserNickname.text = nickname ?? "";
            SetSocialUserImageUrl(imageUrl);
            return;
        }
        connectSocialButton.gameObject.SetActive(true);
        socialUserProfile.SetActive(false);
    }

    /// <summary>
    /// Unity cannot start a coroutine on an inactive GameObject, so the avatar is not loaded while
    /// this view is hidden.
    /// </summary>
    public void SetSocialUserImageUrl(string imageUrl)
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(LoadImage(imageUrl));
        }
    }

    /// <summary>
    /// Waits for the download to finish. The texture is applied only when there is no error, so a
    /// failed load keeps the previous image.
    /// </summary>
    private IEnumerator LoadImage(string imageUrl)
    {
        WWW www = new WWW(imageUrl);
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            socialUserImage.texture = texture;
        }
    }

    /// <summary>
    /// The channel and account rows are always shown or hidden together.
    /// </summary>
    public void SetSocialUserEnabled(bool flag)
    {
        hb3Channel.SetActive(flag);
        hb3Account.SetActive(flag);
    }
}
