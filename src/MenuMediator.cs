/*
 * Connects the main menu view to the rest of the game through string-named events. OnRegister
 * fills the view from the model, subscribes handlers to view button events and to menu events on
 * the shared dispatcher, registers the view in the model's UI dictionary and starts the red gift
 * timer. Most handlers either pass a request on as another named event or read model values into
 * the view. Update moves the experience bar toward the model's ratio in fixed steps. For the red
 * gift, a delayed invoke requests receive info, and the reply either shows the ad button or
 * restarts the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mmo;
using strange.extensions.dispatcher.eventdispatcher.api;
using com.bribevex.Common;
using static com.bribevex.ManagerMediator;

public class MenuMediator : strange.extensions.mediation.impl.EventMediator 
{
    [Inject]
    public MenuView view { get; set; }

    [Inject]
    public Model model { get; set; }

     [Inject]
    public GameOptions GameOptions { get; set; }

    /// <summary>
    /// Filled by SetToken from Menu_WaitTakeRedGiftIconToken and read by OpenRedGift. It is null
    /// until that event arrives.
    /// </summary>
    public string RedGiftTokenCache { set; get; }

    /// <summary>
    /// view.Init runs first because the Update* calls after it write into the view.
    /// </summary>
    public override void OnRegister()
    {
        //view初始化（临时）
        view.Init();
        //更新信息
        view.UpdateCurScore(model.GetScore());
        view.UpdateBestScore(model.GetHighestScore());
        view.UpdateLevelShow(model.GetLevel());
        // Example: 30 exp out of 120 gives 0.25. Float division by a zero curLevelMaxExp gives
        // Infinity, or NaN when exp is also 0.
        float val = (float)model.GetCurExp() / (float)model.curLevelMaxExp;
        Mathf.Clamp(val, 0, 1);
        view.UpdateExpValue(val);

        //注册view中按钮派发的事件
        Singleton<com.bribevex.Context.Game.Tower.TowerSignalManager>.Instance.ViewSignalManager.OnClickShopBtnSignal.AddListener(OnClickShopBtn);
        view.dispatcher.AddListener("Click_Start", OnViewClicked);
        view.dispatcher.AddListener("Click_ShowOverUI", OnShowOverUIClicked);
        view.dispatcher.AddListener("Click_SettingBtn", OnClickSettingBtn);
        view.dispatcher.AddListener("Click_ResetBtn", OnClickResetBtn);
        view.dispatcher.AddListener("Click_ShopBtn", OnClickShopBtn);
        view.dispatcher.AddListener("Event_Click_BombBtn", OnClickBombBtn);
        view.dispatcher.AddListener("Event_Click_RandomBallBtn", OnClickRandomBallBtn);
        view.dispatcher.AddListener("Event_Click_TurnBtn", OnClickTurnBtn);
        view.dispatcher.AddListener("Event_ResetBombData", ResetBombData);
        view.dispatcher.AddListener("Event_ResetRandomBallData", ResetRandomBallData);
        view.dispatcher.AddListener("Event_OnClickBoxAdBtn", OnClickRedGiftAdBtn);
        view.dispatcher.AddListener("Event_CheckBoxAdBtnShowTime", CheckRedGiftAdBtnShowTime);
        view.dispatcher.AddListener("Event_OnClickToTriangleUI", OnClickToTriangleUI);
        view.dispatcher.AddListener("Event_OnClickFullLevelIconBtn", OnClickFullLevelIconBtn);
        view.dispatcher.AddListener("Event_Click_RedLottery", OnClickRedLottery);
        view.dispatcher.AddListener("Event_OpenRedGift", OpenRedGift);
        view.dispatcher.AddListener("Event_SETTING_INIT", OnSettingUpdate);
        view.dispatcher.AddListener("Event_Click_SHOCKBTN", OnClickShockBtn);
        view.dispatcher.AddListener("Event_Click_MUSICBTN", OnMusicClick);
        view.dispatcher.AddListener("Event_Click_RedArena", OnClickArena);

        //MenuUI管理器派发过来的事件
        dispatcher.AddListener("Menu_UpdateLevelShow", UpdateLevelShow);
        dispatcher.AddListener("Menu_UpdateCurScore", UpdateCurScore);
        dispatcher.AddListener("Menu_UpdateBestScore", UpdateBestScore);
        dispatcher.AddListener("Menu_ShowTipsUI", ShowTipsUI);
        dispatcher.AddListener("Menu_ResetBombData", ResetBombData);
        dispatcher.AddListener("Menu_ResetRandomBallData", ResetRandomBallData);
        dispatcher.AddListener("Menu_RedGiftReceiveInfoBack", MenuUI_RedGiftReceiveInfoBack);
        dispatcher.AddListener("Menu_ResetNowCoinText", ResetNowCoinText);
        dispatcher.AddListener("Menu_CheckAgain_flyRedGift", CheckRedGiftAdBtnShowTime);
        dispatcher.AddListener("Menu_ShowKeyBoxIcon", ShowKeyBoxIcon);
        dispatcher.AddListener("Menu_FlyKeyBoxIcon", FlyKeyBoxIcon);
        dispatcher.AddListener("Menu_Open_IosRedGift", Open_IosRedGift);
        // The mediator also dispatches Menu_MoveToOtherScreen itself (shop, turn, red gift ad, key
        // box), so CheckNewCoin runs on each of those requests too.
        dispatcher.AddListener("Menu_MoveToOtherScreen", CheckNewCoin);
        dispatcher.AddListener("Event_ArenaBtnStateChange", ArenaStateChange);

        // Other code looks views up in this dictionary by UIName; LevelUpUIView's banner check
        // does this for other screens.
        model.UI_View_Dic.Add(UIName.MenuUI, view);
        
        // Dispatched after the Menu_ listeners are attached, so replies sent synchronously while
        // this event is handled reach this mediator. The two listeners below are not attached yet
        // at that point.
        dispatcher.Dispatch("Meun_Command");

        dispatcher.AddListener("Menu_ShowWaitTakeRedGiftIcon", SetShowWaitTakeRedGiftIconState);
        dispatcher.AddListener("Menu_WaitTakeRedGiftIconToken", SetToken);

        CheckRedGiftAdBtnShowTime();
    }

    /// <summary>
    /// Minimum seconds between upward bar steps; expUpdateSubTimer is the minimum for downward
    /// steps. expNowTimer holds the time of the last step.
    /// </summary>
    float expUpdateAddTimer = 0.05f;
    float expUpdateSubTimer = 0.01f;
    /// <summary>
    /// Set when a receive-info reply carries 1, and cleared on the next timer restart.
    /// </summary>
    bool isNewTime;
    float expNowTimer;
    /// <summary>
    /// Runs every frame. Upward, the bar grows 0.02 per step; downward, it shrinks 0.05 per step.
    /// Each step is capped so it never passes the model's ratio. Example: bar 0.10, target 0.25
    /// gives 0.12, 0.14 up to 0.24, then 0.26 capped to 0.25: eight steps over at least 0.4 s.
    /// </summary>
    private void Update()
    {
        if((float)model.GetCurExp()/(float)model.curLevelMaxExp > view.GetExpBarFillAmount() ){
            if(Time.time-expNowTimer >expUpdateAddTimer){
                expNowTimer = Time.time;
                float val = (float)model.GetCurExp() / (float)model.curLevelMaxExp;
                Mathf.Clamp(val, 0, 1);
                float refreshVal = view.GetExpBarFillAmount()+0.02f;
                if(refreshVal >val){
                    refreshVal = val;
                }
                // Each stepped value is broadcast before the view is updated, so other listeners
                // track the same bar value.
                Singleton<com.bribevex.Context.Game.Tower.TowerSignalManager>.Instance.ViewSignalManager.ExpBarValueRefreshSignal.Dispatch(refreshVal);
                view.UpdateExpValue(refreshVal);
            }
        }else if ((float)model.GetCurExp()/(float)model.curLevelMaxExp < view.GetExpBarFillAmount() ){
            if(Time.time-expNowTimer >expUpdateSubTimer){
                expNowTimer = Time.time;
                float val = (float)model.GetCurExp() / (float)model.curLevelMaxExp;
                Mathf.Clamp(val, 0, 1);
                float refreshVal = view.GetExpBarFillAmount()-0.05f;
                if(refreshVal < val){
                    refreshVal = val;
                }
                Singleton<com.bribevex.Context.Game.Tower.TowerSignalManager>.Instance.ViewSignalManager.ExpBarValueRefreshSignal.Dispatch(refreshVal);
                view.UpdateExpValue(refreshVal);
            }
        }      
        
    }

    public override void OnRemove()
    {
        //解除事件绑定
        Singleton<com.bribevex.Context.Game.Tower.TowerSignalManager>.Instance.ViewSignalManager.OnClickShopBtnSignal.RemoveListener (OnClickShopBtn);
        view.dispatcher.RemoveListener("Click_Start", OnViewClicked);
        Debug.Log("Mediator OnRemove");
    }

    private void OnViewClicked()
    {
        Debug.Log("点下按钮，派发到command处理数据");
        //通知全局管理器，点击了开始按钮
        dispatcher.Dispatch("Menu_StartGame", new MessageData(MessageTypeEum.SartGame));
    }

    /// <summary>
    /// Ignored unless isShowWaitToTake is set. The event data must be a bool, or the cast throws.
    /// </summary>
    void SetShowWaitTakeRedGiftIconState(IEvent data){
        if(!GameSignalManager.getInstance().isShowWaitToTake){
            return;
        }
        bool state = (bool)data.data;
        view.SetReadyToGetRedGiftBtnState(state);
    }

    void SetToken(IEvent ie){
        RedGiftTokenCache = (string)ie.data;
    }

    private void OnShowOverUIClicked()
    {
        view.ShowVisible(false);
        // Cleared before the ReStart UI is opened through the UI signal.
        model.isGameOverToOverUI = false;
        Singleton<com.bribevex.Context.UI.UISignalManager>.Instance.OpenUISignal.Dispatch(new com.bribevex.Context.UI.OpenUICommand.CommandParam{UIName = com.bribevex.Context.UI.UIDefine.Name.ReStart});
        Debug.Log("隐藏菜单UI，准备打开结束UI");
    }

    private void UpdateLevelShow(IEvent evt)
    {
        view.UpdateLevelShow((int)evt.data);
    }

    /// <summary>
    /// Copies the cached token into the model field that matches redGiftState and sends the open
    /// request. In any other state nothing is sent, but isNormalRed is still set to 2.
    /// </summary>
    private void OpenRedGift()
    {
        if(!GameSignalManager.getInstance().isShowWaitToTake){
            return;
        }
        if(model.redGiftState == RedGiftState.RemoveBall){
            model.redGiftToke_RemoveBall = RedGiftTokenCache;
            SendOpneBallRequset();
        }else if(model.redGiftState == RedGiftState.StayTime){
            model.redGiftToke_StayTime = RedGiftTokenCache;
            SendOpneBallRequset();
        }
        model.isNormalRed = 2;
        
        
    }

    void SendOpneBallRequset(){
        dispatcher.Dispatch("UIController_Send_Ball_openBall");
    }

    private void OnClickRedLottery(){
        dispatcher.Dispatch(RedLottery.LotteryEventType.HomeOpenReq);
    }

    private void OnClickSettingBtn(){

    }


    void ArenaStateChange(IEvent data){
        view.ArenaButtonShowState((bool)data.data);
    }

    /// <summary>
    /// Sends 0 when music is on and 1 when it is off, along with the raw Isshoc value.
    /// </summary>
    void OnSettingUpdate () {
        int state = 1;
        if (GameRecord.System.IsMusicOn){
            state = 0;
        }
        view.updateSettingUI(state, model.baseInfo.Isshoc);
    }

    /// <summary>
    /// Any value other than 1 becomes 1, so the flag settles to 0 or 1 after one click.
    /// </summary>
    void OnClickShockBtn () {
        if (model.baseInfo.Isshoc == 1) {
            model.baseInfo.Isshoc = 0;
        } else {
            model.baseInfo.Isshoc = 1;
        }
        OnSettingUpdate();
    }
    
    void OnMusicClick () {
        GameRecord.System.IsMusicOn = !GameRecord.System.IsMusicOn;
        OnSettingUpdate();
    }

    private void OnClickResetBtn()
    {
        dispatcher.Dispatch("MainGame_Reset", true);
    }

    private void OnClickShopBtn()
    {
        dispatcher.Dispatch(
            "Menu_MoveToOtherScreen",
            new UICommandData(UIName.NewShopUI, true)
        );
        // The shop screen is requested first, then MainGame_ClearBatterNum is dispatched.
        dispatcher.Dispatch("MainGame_ClearBatterNum"); 
    }

    private void UpdateCurScore(IEvent evt)
    {
        view.UpdateCurScore((int)evt.data);
    }

    private void UpdateBestScore(IEvent evt)
    {
        view.UpdateBestScore((int)evt.data);
    }

    /// <summary>
    /// With at least one bomb, the use request is dispatched. Otherwise a video is offered: success
    /// adds one bomb and refreshes the count, and the empty second callback leaves the count
    /// unchanged.
    /// </summary>
    private void OnClickBombBtn()
    {
        if(model.GetPropBall_Bomb()>0){
            dispatcher.Dispatch("Menu_ClickBombBtn");
        }else{
            Singleton<com.bribevex.Context.Game.Tower.TowerModel>.Instance.ShowVideNormal(() =>
			{
	            OnGetBombComplete();
			}, () =>
	        {
	        }, "videogetbombnum");
            
        }
    }

    private void OnGetBombComplete(){
        model.AddPropBall_Bomb(1);
        ResetBombData();
    }

    /// <summary>
    /// Same flow as the bomb button, using the fuse count and its own video tag.
    /// </summary>
    private void OnClickRandomBallBtn()
    {
        if(model.GetPropBall_Fuse() >0){
            dispatcher.Dispatch("Menu_ClickRandomBallBtn");
        }else{
            Singleton<com.bribevex.Context.Game.Tower.TowerModel>.Instance.ShowVideNormal(() =>
			{
	            OnGetRandomBallComplete();
			}, () =>
	        {
	        }, "videogetrandomballnum");
        }
    }

    private void OnGetRandomBallComplete(){
        model.AddPropBall_Fuse(1);
        ResetRandomBallData();
    }

    private void OnClickTurnBtn()
    {
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.TurnUI,true));
    }

    private void ShowTipsUI(IEvent evt)
    {
        view.ShowTipsUI((bool)evt.data);
        // Hiding the tips refreshes both prop counts in the view.
        if(!(bool)evt.data){
            ResetBombData();
            ResetRandomBallData();
        }   
    }

    private void ResetBombData()
    {
        view.ResetBombData(model.GetPropBall_Bomb());
    }

    private void ResetRandomBallData()
    {
        view.ResetRandomBallData(model.GetPropBall_Fuse());
    }
    
    void OnClickRedGiftAdBtn(){
        // Both states are set before the RedGiftAdUI screen is requested.
        model.redGiftState = RedGiftState.StayTime;
        model.redGiftUI_OpenState = RedGiftState.OpenState;
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.RedGiftAdUI, true));
    }

    void CheckRedGiftAdBtnShowTime(){
        Debug.Log("__Send request message in 45 seconds red packet message__");
        // CancelInvoke with no arguments cancels every pending Invoke on this component. Repeated
        // calls therefore restart one 20-second countdown instead of stacking several.
        CancelInvoke();
        if(isNewTime){
            Invoke("ShowRedGiftAdBtn",20);
            isNewTime = false;
        }else{
            Invoke("ShowRedGiftAdBtn",20);
        }
    }

    void ShowRedGiftAdBtn(){
        // The request is sent only when IsOpenFlyRed is 1. Otherwise nothing restarts the timer
        // here, so polling waits for another event.
        if(GameSignalManager.getInstance().IsOpenFlyRed ==1){
            dispatcher.Dispatch("UIController_GetRedGiftReceiveInfo",RedGiftState.StayTime);
        }      
    }
    
    /// <summary>
    /// A non-empty StayTime token shows the ad button; a null token also counts as non-empty. An
    /// empty token hides the button and restarts the timer. Data of 1 sets isNewTime, null data is
    /// skipped, and non-int data throws on the cast.
    /// </summary>
    private void MenuUI_RedGiftReceiveInfoBack(IEvent e){
        if(model.redGiftToke_StayTime != ""){
            view.ShowBoxAdBtn(true);
        }else{
            view.ShowBoxAdBtn(false);
            if(e.data != null && (int)e.data ==1){
                isNewTime = true;
            }
            CheckRedGiftAdBtnShowTime();
        }
    }

    private void OnClickToTriangleUI(){
        dispatcher.Dispatch("UIController_Send_BallGetMyEat");
    }

    private void CheckNewCoin(){
        // Refreshes the coin text only when the view reports its red gift element as active.
        bool isActive = view.ReturnRedGiftActiveState();
        if(isActive){
            ResetNowCoinText();
        }
    }

    private void ResetNowCoinText(){
        view.ResetNowCoinText(model);
    }

    private void OnClickFullLevelIconBtn(){
        dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.FullLevelNowCoinUI,true));
    }

    private void ShowKeyBoxIcon(IEvent e){
        view.ShowKeyBoxIcon((bool)e.data);
    }

    private void FlyKeyBoxIcon(){
        // Runs only while the key icon is visible, so it cannot award a key twice. It flies an
        // effect from the icon, hides it and adds a key. Example: 2 keys become 3, which opens
        // KeyBoxUI. The level counter then resets to 0.
        if(view.showKeyBoxIcon.activeSelf){
            FlyEffectData data = new FlyEffectData(1, view.showKeyBoxIcon.transform.position, "coin", 100, 0.8f);
            data.SetImg("KeyBoxUI_7", "MyImg/UI/KeyBoxUI/KeyBoxUI_7");
            dispatcher.Dispatch("TopUI_Command_FlyEffect", data);
            view.showKeyBoxIcon.SetActive(false);
            model.AddKeyBoxKeyNum(1);
            if(model.GetKeyBoxKeyNum()>=3){
                dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.KeyBoxUI,true));    
            }
            model.SetKeyBoxLevelNumCounte(0);
        }
    }
    private void Open_IosRedGift(){
        view.Open_IosBox();
    }
    

    void OnClickArena(){
        // Sends the arena open request, shows the menu tips UI and records that it is shown in the
        // model.
        dispatcher.Dispatch(RedArena.ArenaEventType.HomeOpenReq);
        dispatcher.Dispatch("UIController_MenuTipsUIShow", true);
        model.isShowMenuTipsUI = true;
    }
}
