/*
 * Registers the shop view in the model's view table and maps its events to game dispatches: skin
 * changes, arena state, and item purchases gated behind a rewarded video.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using DG.Tweening;
using Mmo;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// 商店界面
/// </summary>
public class NewShopUIMediator : EventMediator
{
	[Inject] public NewShopUIView view { get; set; }
	[Inject] public Model model { get; set; }

	[Inject] public GameOptions GameOptions { get; set; }
	
	public override void OnRegister()
	{
		view.Init();
		// Other code finds this view through this key, the same way the menu looks up the level-up
		// view.
		model.UI_View_Dic.Add(UIName.NewShopUI, view);
		view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.buyItem, BuyItem);

		view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.watchAd, WatchAd);

		view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.ChangeUI, ChangeUI);
		view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.ChangeStamp, ChangeStamp);
		view.dispatcher.AddListener(NewShopUIView.NewShopUIEvent.ArenaStateChange, ArenaStateChange);

		
	}

	void ChangeUI()
	{
		// ChangeUI and ChangeStamp both dispatch the same background-skin event.
		dispatcher.Dispatch("MainGame_ReplaceBgSkin");
	}

	void ChangeStamp()
	{
		dispatcher.Dispatch("MainGame_ReplaceBgSkin");
	}

	void ArenaStateChange(strange.extensions.dispatcher.eventdispatcher.api.IEvent ie)
	{
		// The event data must be a bool; any other type throws on the unboxing cast.
		dispatcher.Dispatch("Event_ArenaBtnStateChange", (bool)ie.data);
	}
	
	void BuyItem()
	{
		// ShopType 2 reports as the skin shop; every other value, such as 1, reports as the stamp
		// shop.
		var reportValue = view.ShopType == 2? "SkinShopLottery": "StampShopLottery";
		Singleton<TowerModel>.Instance.ShowVideNormal(delegate
		{
			// ShopType is read when the video callback runs, not when the purchase was clicked.
			view.getItem(view.ShopType);
		},null, reportValue, VideoType.NORMAL);
	}

	void WatchAd()
	{
		InvokeADBtnVideoComplete();
	}

	void InvokeADBtnVideoComplete()
	{
		// Schedules a method by name one second later through Unity's Invoke.
		Invoke("ADBtnVideoComplete", 1.0f);
	}

	void AddCallBack()
	{
		model.AddCoin(GameOptions.ShopAdBtnGetCoin, "");
	}
}
