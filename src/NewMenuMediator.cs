/*
 * Connects the NewMenuView box-gift panel to the rest of the game. OnRegister prepares the view,
 * ties its camera setter to a shared signal, and turns the view's local events into context-wide
 * dispatches such as arena scale changes, lottery welcome requests and screen moves. Results
 * coming back from outside (a single box result and a visibility check) arrive through two context
 * listeners and are passed to the view or applied to its box container. OnRemove releases the
 * signal and those two context listeners.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using Mmo;
using strange.extensions.mediation.impl;

public class NewMenuMediator : EventMediator
{
	[Inject]
	public NewMenuView view { get; set; }

	[Inject]
	public Model model { get; set; }

	// Called when the view gameObject is instantiated
	public override void OnRegister()
	{
		// Init must run before any signal or box result reaches the view, because it fills the
		// canvas and panel fields those handlers use.
		view.Init();
		Singleton<TowerSignalManager>.Instance.ViewSignalManager.SetcanvasUICanvasCameraSignal.AddListener(view.SetcanvasUICanvasCamera);
		view.dispatcher.AddListener(NewMenuView.Event_OnClickBoxBtn, OnClickBoxBtn);
		view.dispatcher.AddListener(NewMenuView.Event_OnClickSuccConBoxOpenBtn, OnClickSuccConBoxOpenBtn);
		view.dispatcher.AddListener(NewMenuView.Event_OnClickTriangleBtn,OnClickTriangleBtn);
		view.dispatcher.AddListener(NewMenuView.Event_CheckLevelConAndBoxCon,CheckLevelConAndBoxCon);
		view.dispatcher.AddListener(NewMenuView.Event_SetReadyTakeRedGiftBtnOff,SetReadyToTakeRedGiftBtnStateOff);
		view.dispatcher.AddListener(NewMenuView.Event_NewMSetArenaOn,SetArenaOn);
		view.dispatcher.AddListener(NewMenuView.Event_SendRedLotteryWelcome,SendRedLotteryWelcome);

		dispatcher.AddListener("Box_SuccBackSingle", Box_SuccBackSingle);
		dispatcher.AddListener("Check_Level_Box_Con_Visible",CheckLevelConAndBoxCon);

		// Dispatched only after every listener above is attached.
		dispatcher.Dispatch("Meun_Command");
		
	}

	/// <summary>
	/// Delay in seconds that OpenSendDouleInfoCD waits before OpenCD sets the flag back to true.
	/// </summary>
	public float DoubleBoxSendInfoCD = 15f;
	public bool IsSendDoubleBoxSendInfoCD = true;
	
	void OnClickBoxBtn()
	{
		dispatcher.Dispatch("UIController_Send_BallGetMyEat");
	}

	void OnClickSuccConBoxOpenBtn()
	{
		
	}

	void SetArenaOn()
	{
		dispatcher.Dispatch(RedArena.ArenaEventType.SetArenaScale,1);
	}

	void SendRedLotteryWelcome()
	{
		dispatcher.Dispatch(RedLottery.LotteryEventType.WelcomeOpenReq);
	}
	
	/// <summary>
	/// Casts the event data to ScBall_openBall, so data of another type throws InvalidCastException
	/// here.
	/// </summary>
	void Box_SuccBackSingle(strange.extensions.dispatcher.eventdispatcher.api.IEvent e)
	{
		if (view != null)
		{
			ScBall_openBall payload = (ScBall_openBall) e.data;
			view.Box_SuccBackSingle(payload);
		}
	}

	void OnClickTriangleBtn()
	{
		dispatcher.Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.TriangleUI, true));
	}
	
	public void OpenSendDouleInfoCD()
	{
		// Unity's Invoke calls OpenCD by name once the delay has passed, 15 seconds by default.
		Invoke("OpenCD",DoubleBoxSendInfoCD);
	}

	void OpenCD()
	{
		IsSendDoubleBoxSendInfoCD = true;
	}

	public void CloseDoubleIcon()
	{
		if (view != null)
		{
		}
	}

	void SetReadyToTakeRedGiftBtnStateOff()
	{
		dispatcher.Dispatch("Menu_ShowWaitTakeRedGiftIcon", false);
	}

	void CheckLevelConAndBoxCon()
	{
		// The arena scale is set to 0 every time this runs, even when the box container is left
		// visible.
		dispatcher.Dispatch(RedArena.ArenaEventType.SetArenaScale, 0);
		View levelUIView;
		model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out levelUIView);
		// The Unity bool conversion makes a missing entry (TryGetValue leaves null) or a destroyed
		// view count as false; the box is hidden only when the level-up view is also showing.
		if (levelUIView && levelUIView.gameObject.activeSelf && view.boxCon.activeSelf)
		{
			view.boxCon.SetActive(false);
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
		Singleton<TowerSignalManager>.Instance.ViewSignalManager.SetcanvasUICanvasCameraSignal.RemoveListener(view.SetcanvasUICanvasCamera);
		dispatcher.RemoveListener("Box_SuccBackSingle", Box_SuccBackSingle);
		dispatcher.RemoveListener("Check_Level_Box_Con_Visible",CheckLevelConAndBoxCon);
	}
	
}
