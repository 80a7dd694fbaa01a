/*
 * Builds and drives the box-gift panel. Init caches the child objects by path and adds Buttons
 * whose clicks become dispatcher events for the mediator. Showing the panel waits if the level-up
 * panel is open. Otherwise it asks the mediator for CheckOpenState, and the mediator calls back
 * into ShowState. ShowState shows either the ad content or the reward content, based on
 * model.redGiftUI_OpenState. The reward content formats the amount and starts three coin layers
 * that Update moves downward. Timers started with Invoke and InvokeRepeating are cancelled
 * whenever the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using DG.Tweening;

public class BoxGiftAdUIView : View
{
    /// <summary>
    /// These strings are the event keys the mediator subscribes to.
    /// </summary>
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_OnClickPlayOpenBtn = "Event_OnClickPlayOpenBtn";
    internal const string Event_CheckOpenState = "Event_CheckOpenState";
    internal const string Event_OnGiveUpBtn = "Event_OnGiveUpBtn";
    internal const string Event_CheckAgain = "Event_CheckAgain";
    internal const string Event_NOAD_OnClickCloseBtn = "Event_NOAD_OnClickCloseBtn";
    internal const string Event_BoxGiftSetArenaState = "Event_BoxGiftSetArenaState";

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    [Inject]
    public Model model { get; set; }

    GameObject adCon;
    GameObject giveUpTextBtn;
    GameObject adBtn;
    GameObject adHand;

    GameObject getCon;
    GameObject receiveBtn;
    GameObject triangleNowGetNum;
    GameObject nowCoinExplainText;

    /// <summary>
    /// Each flag stays true while its coin layer is falling; Update clears it once the layer drops
    /// below local y -2500.
    /// </summary>
    bool isDownUpEffect = false;
    GameObject effectUpCon;
    bool isDownCenterEffect = false;
    GameObject effectCenterCon;
    bool isDownDownEffect = false;
    GameObject effectDownCon;


    GameObject noAdIImg;

    /// <summary>
    /// Must run before any other member, because every cached field is set here; the mediator calls
    /// it first in OnRegister. A missing path makes Find return null and the .gameObject access
    /// throw.
    /// </summary>
    internal void Init()
    {
        adCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center/Center/ADCon").gameObject;
        giveUpTextBtn = adCon.transform.Find("GiveUpText").gameObject;
        adBtn = adCon.transform.Find("BtnBg").gameObject;
        adHand = adCon.transform.Find("OpenHand").gameObject;

        getCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center/Center/GetCon").gameObject;
        receiveBtn = getCon.transform.Find("BtnBg").gameObject;
        triangleNowGetNum = getCon.transform.Find("NowCoinText").gameObject;
        nowCoinExplainText = getCon.transform.Find("NowCoinExplainText").gameObject;

        effectUpCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up/CoinEffectCoin/Up").gameObject;
        effectCenterCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up/CoinEffectCoin/Center").gameObject;
        effectDownCon = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Up/CoinEffectCoin/Down").gameObject;

        noAdIImg = gameObject.transform.Find("ScreenAdaption_RedGiftUI_Center/Center/NoAdImg").gameObject;
        #region AddClick
        giveUpTextBtn.AddComponent<Button>().onClick.AddListener(GiveUpBtn);
        adBtn.AddComponent<Button>().onClick.AddListener(OnClickPlayOpenBtn);
        receiveBtn.AddComponent<Button>().onClick.AddListener(CloseBtn);

        #endregion
    }

    /// <summary>
    /// Pads the amount to two decimals: "5" becomes "5.00" and "5.5" becomes "5.50", while "5.55"
    /// and amounts with more decimals are left as they are.
    /// </summary>
    void InitGetCon(Model model)
    {
        string numTriangle = model.TriangleInfo.redPacketAmount.ToString();
        string[] subNumTriangle = numTriangle.Split(new char[] { '.' });
        if (subNumTriangle.Length == 1)
        {
            numTriangle = numTriangle + ".00";
        }
        else
        {
            if (subNumTriangle[1].Length == 1)
            {
                numTriangle = numTriangle + "0";
            }
        }
        triangleNowGetNum.GetComponent<Text>().text = numTriangle;

        // The withdrawal amount is passed as a parameter to the localized explanation text.
        nowCoinExplainText.GetComponent<I18nedText>().SetParams(model.TriangleInfo.wallet.moreXWithdrawalAmount);
    }

    public override void ShowVisible(bool visible)
    {
        View tempLUView;
        model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out tempLUView);

        // Needs a level-up view registered under UIName.LevleUPUI. While that view is active, a
        // show request leaves this panel hidden, stops its timers, and asks for a later retry
        // through Event_CheckAgain.
        if (tempLUView.gameObject.activeSelf && visible)
        {
            CancelInvoke();
            dispatcher.Dispatch(Event_CheckAgain);
            return;
        }

        base.ShowVisible(visible);
        if (visible)
        {
            // CheckOpenState makes the mediator call ShowState, which fills the content; the
            // arena-scale event with 0 follows.
            dispatcher.Dispatch(Event_CheckOpenState);
            dispatcher.Dispatch(Event_BoxGiftSetArenaState, 0);
        }
        else
        {
            // Hiding stops the pending ShowGiveUpBtn call and the repeating pulse animations.
            CancelInvoke();
        }
    }

    /// <summary>
    /// Reverses the fly-away from the mediator's ShowReadyToGetRedGiftDG: the overlay goes back to
    /// the first sibling and becomes semi-opaque black, and the centre returns to its rest position
    /// and full scale.
    /// </summary>
    void ResetAllChild()
    {
        Transform ctDgTrans = transform.Find("OverClickBackBtn");
        ctDgTrans.SetAsFirstSibling();
        ctDgTrans.GetComponent<Image>().color = new Color(0, 0, 0, 0.7843f);
        Component trans = transform.Find("ScreenAdaption_RedGiftUI_Center");
        trans.transform.localPosition = Vector3.zero;
        trans.transform.localScale = Vector3.one;
    }

    internal void ShowState(bool value, Model model)
    {
        if (value)
        {
            if (GameSignalManager.getInstance().isShowWaitToTake)
            {
                ResetAllChild();
            }

            // In the open state the ad content shows, the give-up text appears after 2 s, and the
            // button and hand pulse every second.
            if (model.redGiftUI_OpenState == RedGiftState.OpenState)
            {
                adCon.SetActive(true);
                getCon.SetActive(false);
                giveUpTextBtn.SetActive(false);
                Invoke("ShowGiveUpBtn", 2.0f);
                InvokeRepeating("PlayAdConEffect", 0.0f, 1.0f);

                effectUpCon.SetActive(false);
                effectCenterCon.SetActive(false);
                effectDownCon.SetActive(false);
                // Only a balance whose string form is exactly "0" shows the no-ad image.
                if (model.myEat.wallet.balance.ToString() == "0")
                {
                    noAdIImg.SetActive(true);
                }
                else
                {
                    noAdIImg.SetActive(false);
                }
            }
            else if (model.redGiftUI_OpenState == RedGiftState.GetState)
            {
                // The get state goes straight to the reward content; any other state changes
                // nothing.
                PlayAdSucc(model);
            }
        }
    }

    void ShowGiveUpBtn()
    {
        giveUpTextBtn.SetActive(true);
    }

    void CloseBtn()
    {
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }

    void GiveUpBtn()
    {
        dispatcher.Dispatch(Event_BoxGiftSetArenaState, 1);
        dispatcher.Dispatch(Event_OnGiveUpBtn);
    }

    void PlayAdConEffect()
    {
        adBtn.GetComponent<Animation>().Play();
        adHand.GetComponent<Animation>().Play();
    }

    void PlayGetConEffect()
    {
        receiveBtn.GetComponent<Animation>().Play();
    }

    void OnClickPlayOpenBtn()
    {


        // A zero balance sends the no-ad event unless IsBoxFirstAd equals 1. The mediator handles
        // both events by hiding the panel and opening a ball, and the menu icon is hidden in
        // either case.
        if (model.myEat.wallet.balance.ToString() == "0" && GameSignalManager.instance.IsBoxFirstAd != 1)
        {

            dispatcher.Dispatch(Event_NOAD_OnClickCloseBtn);
        }
        else
        {
            dispatcher.Dispatch(Event_OnClickPlayOpenBtn);
        }
        dispatcher.Dispatch("Menu_ShowWaitTakeRedGiftIcon", false);
    }

    internal void PlayAdSucc(Model model)
    {
        adCon.SetActive(false);
        getCon.SetActive(true);
        // The receive button pulses every 1.1 s until the panel hides.
        InvokeRepeating("PlayGetConEffect", 0.0f, 1.1f);
        InitGetCon(model);
        CoinEffectStart();
    }

    /// <summary>
    /// Puts all three coin layers at local y 667, shows them, and lets Update start moving them
    /// down.
    /// </summary>
    void CoinEffectStart()
    {
        effectUpCon.transform.localPosition = new Vector3(0, 667, 0);
        effectCenterCon.transform.localPosition = new Vector3(0, 667, 0);
        effectDownCon.transform.localPosition = new Vector3(0, 667, 0);

        effectUpCon.SetActive(true);
        effectCenterCon.SetActive(true);
        effectDownCon.SetActive(true);


        isDownUpEffect = true;
        isDownCenterEffect = true;
        isDownDownEffect = true;
    }
    /// <summary>
    /// Each layer moves down at its own speed per second (8, 6 and 7) scaled by deltaTime, so the
    /// layers fall out of step. A layer stops and hides once it passes local y -2500.
    /// </summary>
    void Update()
    {
        if (isDownUpEffect)
        {
            effectUpCon.transform.Translate(Vector3.down * 8 * Time.deltaTime);
            if (effectUpCon.transform.localPosition.y < -2500)
            {
                isDownUpEffect = false;
                effectUpCon.SetActive(false);
            }
        }
        if (isDownCenterEffect)
        {
            effectCenterCon.transform.Translate(Vector3.down * 6 * Time.deltaTime);
            if (effectCenterCon.transform.localPosition.y < -2500)
            {
                isDownCenterEffect = false;
                effectCenterCon.SetActive(false);
            }
        }
        if (isDownDownEffect)
        {
            effectDownCon.transform.Translate(Vector3.down * 7 * Time.deltaTime);
            if (effectDownCon.transform.localPosition.y < -2500)
            {
                isDownDownEffect = false;
                effectDownCon.SetActive(false);
            }
        }
    }
}
