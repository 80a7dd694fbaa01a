/*
 * Runs the level-up panel. init finds its child objects under the centered viewport, adds a click
 * handler to the close button and stretches the name backdrop to the screen width. init must run
 * before ShowVisible or onClickContinue, because those use the fields it fills. Showing the panel
 * plays the particle effect and dispatches events so listeners can refresh the level text and the
 * box container. Hiding it stops the effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using TMPro;

public class LevelUpUIView : strange.extensions.mediation.impl.View
{

    [Inject]
    public IEventDispatcher dispatcher { get; set; }
    [Inject]
    public Model model { get; set; }
    GameObject effect;
    GameObject restBtn; 
    GameObject nameBg;
    GameObject levelTipsText;
    GameObject adBg;

    /// <summary>
    /// Listeners subscribe to these event names through the same injected dispatcher, so the
    /// strings must match on both sides.
    /// </summary>
    internal const string BackToMenu = "BackToMenu";
    internal const string Event_ReSetLevelTipsText = "Event_ReSetLevelTipsText";
    internal const string Event_Check_Level_Box_Con_Visible = "Event_Check_Level_Box_Con_Visible";

    /// <summary>
    /// Each Find call throws a NullReferenceException if a child in the fixed path is missing.
    /// </summary>
    internal void init()
    {
        restBtn = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("closeBtn").gameObject;
        effect = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("effect").gameObject;
        nameBg = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("LevelUpUINameBg").gameObject;
        levelTipsText = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("LevelTipsText").gameObject;
        adBg = base.gameObject.transform.Find("ScreenAdaption_LevelUpUI_Center").Find("Viewport").Find("adBg").gameObject;
        
        restBtn.AddComponent<Button>().onClick.AddListener(onClickContinue);

        // sizeDelta returns a struct copy, so it is changed and then assigned back. For example,
        // with Screen.width 1080 the width becomes 1080 and the height stays the same.
        Vector2 sz = nameBg.GetComponent<RectTransform>().sizeDelta;
        sz.x = Screen.width;
        nameBg.GetComponent<RectTransform>().sizeDelta = sz;
    }

    void Update()
    {
    }


    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            // Throws if no object tagged CanvasUI exists when the panel is shown.
            Canvas canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
            Mmo.GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), canvas, Camera.main, Mmo.GuiUtils.SpaceType.AndroidScreen);

            effect.GetComponent<ParticleSystem>().Play();
            // The view never calls ReSetLevelTipsText itself; a listener for this event is
            // expected to call it.
            dispatcher.Dispatch(Event_ReSetLevelTipsText);
            dispatcher.Dispatch(Event_Check_Level_Box_Con_Visible);
        }
        else
        {
            effect.GetComponent<ParticleSystem>().Stop();
        }

    }

    public void onClickContinue()
    {
        dispatcher.Dispatch(BackToMenu);
        CheckIfShowBanner();
    }

    internal void ReSetLevelTipsText(Model model)
    {
        // Uses the model passed in, not the injected one. Level 5 produces "Lv.5".
        levelTipsText.GetComponent<Text>().text = "Lv." + model.GetLevel();
    }

    /// <summary>
    /// The flag starts true and is cleared if the TurnUI, ShopUI or OverUI view in the model's
    /// dictionary is active, or if the BoxGiftUI child of the tagged canvas is active. The
    /// BoxGiftUI child must exist, or the activeSelf read throws.
    /// </summary>
    void CheckIfShowBanner(){
        bool ifShowBanner = true;
        strange.extensions.mediation.impl.View openView;
        if (model.UI_View_Dic.TryGetValue(UIName.TurnUI, out openView)){
            if(openView && openView.gameObject.activeSelf){
				ifShowBanner = false;
            }	
        }
        if (model.UI_View_Dic.TryGetValue(UIName.ShopUI, out openView)){
            if(openView && openView.gameObject.activeSelf){
                ifShowBanner = false;
            }	
		}
		if (model.UI_View_Dic.TryGetValue(UIName.OverUI, out openView)){
            if(openView && openView.gameObject.activeSelf){
                ifShowBanner = false;
            }	
		}
		GameObject FromUI = GameObject.FindGameObjectWithTag("CanvasUI").gameObject;
		Transform boxGiftUI = FromUI.transform.Find("BoxGiftUI");
		if (boxGiftUI.gameObject.activeSelf){
            ifShowBanner = false; 
        }
    }

}
