/*
 * Drives the end-of-round panel, which has two modes. The result mode shows the score, the high
 * score, optional extra text, and restart and ad buttons. The confirmation mode shows a sure
 * button and a close button. init caches the children by path, adds Buttons, and stretches the
 * confirmation background to the screen width. Clicks are sent out as string events. ShowVisible
 * sends SHOW before it changes visibility and Event_ChoiceUIState after.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using DG.Tweening;
using Mmo;

public class OverUIView : View
{
    internal const string BackToMenu = "BackToMenu";
    internal const string ADPLAYMenu = "ADPLAYMenu";
    internal const string RESTMenu = "RESTMenu";
    internal const string SHOW = "Show";
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_ChoiceUIState = "Event_ChoiceUIState";

    [Inject]
    public IEventDispatcher dispatcher { get; set; }
    GameObject upCon;
    GameObject numTxt;
    GameObject hiNumTex;
    GameObject huodeTex;
    GameObject restBtn;
    GameObject adBtn;
    GameObject overUI;
    GameObject sureUI;
    GameObject closeBtn;
    GameObject sureBtn;
    GameObject nameBg;
    GameObject huodeText;
    GameObject adBg;
    internal void init()
    {
        upCon = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center/Viewport/OverUI/UpCon").gameObject;
        numTxt = upCon.transform.Find("Numtext").gameObject;
        hiNumTex = upCon.transform.Find("HiNumtext").gameObject;
        huodeTex = upCon.transform.Find("huodeTxt").gameObject;
        huodeText = upCon.transform.Find("text2").gameObject;
        restBtn = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center/Viewport/OverUI/restBtn").gameObject;
        adBtn = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center/Viewport/OverUI/Btn").gameObject;
        overUI = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center/Viewport/OverUI").gameObject;
        sureUI = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center/Viewport/SureUI").gameObject;
        closeBtn = this.gameObject.transform.Find("ScreenAdaption_OverUI_RightUp/CloseBtn").gameObject;
        sureBtn = sureUI.transform.Find("SureBtn").gameObject;
        nameBg = sureUI.transform.Find("bg").gameObject;
        adBg = this.gameObject.transform.Find("ScreenAdaption_OverUI_Center/Viewport/adBg").gameObject;
        restBtn.AddComponent<Button>().onClick.AddListener(onClickContinue);
        adBtn.AddComponent<Button>().onClick.AddListener(OnClickAdBtn);
        sureBtn.AddComponent<Button>().onClick.AddListener(OnClickSureBtn);
        closeBtn.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);
        // sizeDelta is a struct, so it is copied, changed and assigned back for the new width to
        // take effect.
        var size = nameBg.GetComponent<RectTransform>().sizeDelta;
        size.x = Screen.width;
        nameBg.GetComponent<RectTransform>().sizeDelta = size;



    }
    public override void ShowVisible(bool visible)
    {
        // SHOW is dispatched on both show and hide.
        dispatcher.Dispatch(SHOW);
        base.ShowVisible(visible);
        if (visible)
        {
            Canvas temp = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
            Mmo.GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), temp, Camera.main, Mmo.GuiUtils.SpaceType.AndroidScreen);
        }
        dispatcher.Dispatch(Event_ChoiceUIState);
    }

    public void onClickContinue()
    {
        dispatcher.Dispatch(RESTMenu);
    }
    public void OnClickAdBtn()
    {
        dispatcher.Dispatch(ADPLAYMenu);
    }

    public void ShowcurNum(int curNum, int hiNum, float tixitxt)
    {

        numTxt.GetComponent<Text>().text = curNum.ToString();
        hiNumTex.GetComponent<Text>().text = hiNum.ToString();
        // -999 means there is no extra value: ShowcurNum(12, 40, -999) hides both extra texts,
        // while 1.5 shows them with "1.5".
        if (tixitxt == -999.0)
        {
            huodeTex.SetActive(false);
            huodeText.SetActive(false);
        }
        else
        {
            huodeTex.SetActive(true);
            huodeText.SetActive(true);
            huodeTex.GetComponent<Text>().text = tixitxt.ToString();
        }
    }
    /// <summary>
    /// Type 1 shows the confirmation mode with its close button; any other value shows the result
    /// mode.
    /// </summary>
    internal void ShowUI(int type)
    {
        if (type == 1)
        {
            overUI.SetActive(false);
            sureUI.SetActive(true);
            closeBtn.SetActive(true);
        }
        else
        {
            overUI.SetActive(true);
            sureUI.SetActive(false);
            closeBtn.SetActive(false);
        }
    }
    void OnClickSureBtn()
    {
        // The sure button returns the panel to the result mode.
        ShowUI(2);
    }

    void OnClickCloseBtn()
    {
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }
}
