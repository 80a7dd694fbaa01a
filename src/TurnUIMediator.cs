/*
 * Mediates the turntable view. It registers the view in the model and listens for its events. It
 * runs weighted draws from GameDefManager data and grants rewards through the model once the
 * fly-to-top effect finishes. A draw is started with "free" (right away) or "ad" (after 1 s).
 * curClickTurnBtnState and curStartTurnId carry the draw across to TurnComplete, which the view
 * triggers when the spin animation ends. Each completed spin adds one to the gift-box counter and
 * the spin counter. Claiming the gift box resets its counter to zero.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class TurnUIMediator : EventMediator
{
    /// <summary>
    /// The id picked by the last draw; TurnComplete and AddRewardCallBack read it.
    /// </summary>
    private int curStartTurnId;
    /// <summary>
    /// "free" or "ad" from the last draw click. Only "free" spins record the free-spin timestamp in
    /// TurnComplete.
    /// </summary>
    private string curClickTurnBtnState;

    [Inject]
    public TurnUIView view { get; set; }

    [Inject]
    public Model model { get; set; }

    [Inject]
    public GameDefManager GameDefManager { get; set; }

    [Inject]
    public GameOptions GameOptions { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.InitTurnUIValue();
        view.RefreshGiftBoxState(model.GetTurnGiftBoxYetTimes(""));
        // The view is stored in the model's view table under UIName.TurnUI so other code can reach
        // it.
        model.UI_View_Dic.Add(UIName.TurnUI, view);
        view.dispatcher.AddListener("Event_OnClickDrawBtn", new EventCallback(OnClickDrawBtn));
        view.dispatcher.AddListener("Event_TurnComplete", new EmptyCallback(TurnComplete));
        view.dispatcher.AddListener("Event_OnClickGiftBtn", new EmptyCallback(OnClickGiftBtn));
        view.dispatcher.AddListener("Event_CheckTurnTimes", new EmptyCallback(CheckTurnTimes));
        view.dispatcher.AddListener("Event_CheckTurnAdBtnState", new EmptyCallback(CheckTurnAdBtnState));
        view.dispatcher.AddListener("Event_CloseTurnUI", new EmptyCallback(OnCloseTurnUI));
        view.dispatcher.AddListener("Event_ArenaBtnStateChange", new EventCallback(ArenaStateChange));
    }

    /// <summary>
    /// Hides the view, then tells other listeners to turn the arena button back on.
    /// </summary>
    private void OnCloseTurnUI()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("Event_ArenaBtnStateChange", true);
    }

    /// <summary>
    /// Forwards the view's local event to the mediator's dispatcher. The event data must be a bool,
    /// or the cast throws.
    /// </summary>
    private void ArenaStateChange(IEvent ie)
    {
        dispatcher.Dispatch("Event_ArenaBtnStateChange", (bool)ie.data);
    }

    private void OnClickDrawBtn(IEvent evt)
    {
        curClickTurnBtnState = evt.data as string;
        if (evt.data as string == "free")
        {
            OnClickDrawBtnAdSucc();
            return;
        }
        if (evt.data as string == "ad")
        {
            InvokeGetItem();
        }
    }

    /// <summary>
    /// MonoBehaviour.Invoke calls OnClickDrawBtnAdSucc by name after 1 second, so that method must
    /// keep its name.
    /// </summary>
    private void InvokeGetItem()
    {
        Invoke("OnClickDrawBtnAdSucc", 1f);
    }

    /// <summary>
    /// Rolls 0 to 99 and walks ids 1 to 6, adding up weights until the roll falls below the running
    /// total. For example, with weights 10 and 20 for ids 1 and 2, a roll of 25 passes id 1 (total
    /// 10) and lands on id 2 (total 30). A type-4 result is rerolled recursively.
    /// </summary>
    private void OnClickDrawBtnAdSucc()
    {
        int roll = Random.Range(0, 100);
        int weightSum = 0;
        int resultId = 0;
        for (int i = 0; i < 6; i++)
        {
            if (roll >= weightSum)
            {
                TurnTableDef def = GameDefManager.GetTurnItemValueById(i + 1);
                weightSum += def.Weight;
                if (roll < weightSum)
                {
                    resultId = i + 1;
                    break;
                }
            }
        }
        if (GameDefManager.GetTurnItemValueById(resultId).Type == 4)
        {
            OnClickDrawBtnAdSucc();
            return;
        }
        curStartTurnId = resultId;
        view.OnClickDrawSucc(resultId);
    }

    /// <summary>
    /// Free spins record the current timestamp and refresh the ad button. The reward is not granted
    /// here; AddRewardCallBack runs when the fly effect ends. Both counters are then increased and
    /// the view refreshed.
    /// </summary>
    private void TurnComplete()
    {
        if (curClickTurnBtnState == "free")
        {
            model.SetTurnLastFreeTurnTime((int)Util.GetTimeStamp(), "");
            CheckTurnAdBtnState();
        }
        Debug.Log("转盘完成，得到id:" + curStartTurnId);
        FlyEffectData flyData = new FlyEffectData((int)GameDefManager.GetTurnItemValueById(curStartTurnId).Number, view.GetItemPos(curStartTurnId), "coin", 100f, 1f);
        flyData.SetImg(GameDefManager.GetTurnItemValueById(curStartTurnId).ShowImg, "MyImg/UI/TurnUI/" + GameDefManager.GetTurnItemValueById(curStartTurnId).ShowImg);
        flyData.endCallBack = new System.Action(AddRewardCallBack);
        dispatcher.Dispatch("TopUI_Command_FlyEffect", flyData);
        model.AddTurnGiftBoxYetTimes(1, "");
        view.RefreshGiftBoxState(model.GetTurnGiftBoxYetTimes(""));
        model.AddTurnYetTimes(1, "");
        CheckTurnTimes();
    }

    private void AddRewardCallBack()
    {
        AddReward(GameDefManager.GetTurnItemValueById(curStartTurnId).Type, (int)GameDefManager.GetTurnItemValueById(curStartTurnId).Number);
    }

    private void AddItemCAllBack()
    {
        AddReward(GameOptions.Turn_GiftBoxType, GameOptions.Turn_GiftBoxNum);
    }

    /// <summary>
    /// Reward types 1, 2 and 3 map to fixed image names; any other type leaves the name empty. The
    /// counter goes back to zero at once, while the reward is added only when the effect's end
    /// callback runs.
    /// </summary>
    private void OnClickGiftBtn()
    {
        FlyEffectData flyData = new FlyEffectData(GameOptions.Turn_GiftBoxNum, view.GetGiftBoxPos(), "null", 100f, 1f);
        string imgName = "";
        if (GameOptions.Turn_GiftBoxType == 1)
        {
            imgName = "TurnUI_ColorBall";
        }
        else if (GameOptions.Turn_GiftBoxType == 2)
        {
            imgName = "TurnUI_Bomb";
        }
        else if (GameOptions.Turn_GiftBoxType == 3)
        {
            imgName = "TurnUI_Coin";
        }
        flyData.SetImg(imgName, "MyImg/UI/TurnUI/" + imgName);
        flyData.endCallBack = new System.Action(AddItemCAllBack);
        dispatcher.Dispatch("TopUI_Command_FlyEffect", flyData);
        model.SetTurnGiftBoxYetTimes(0, "");
        view.RefreshGiftBoxState(model.GetTurnGiftBoxYetTimes(""));
    }

    /// <summary>
    /// Type 1 adds fuse balls, 2 adds bombs and 3 adds coins. Other types grant nothing.
    /// </summary>
    private void AddReward(int type, int Num)
    {
        if (type == 1)
        {
            model.AddPropBall_Fuse(Num, "");
            return;
        }
        if (type == 2)
        {
            model.AddPropBall_Bomb(Num, "");
            return;
        }
        if (type == 3)
        {
            model.AddCoin(Num, "");
        }
    }

    private void CheckTurnTimes()
    {
        view.CheckTurnTimes(model.GetTurnYetTimes(""));
    }

    private void CheckTurnAdBtnState()
    {
        view.CheckTurnAdBtnState(model.GetTurnLastFreeTurnTime(""));
    }
}
