/*
 * Strange IoC context for the game. MapBindings registers models, configuration values,
 * localization, networking, the view-to-mediator pairs and the event-name-to-command pairs.
 * PostBindings then creates the arena and lottery clients once all bindings exist. The order
 * inside MapBindings matters, because some steps resolve instances from bindings made just above
 * them.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

using strange.examples.signals;
using LitJson;
using RedArena;
using RedLottery;

public class SignalsContext : MVCSContext
{
	public SignalsContext(MonoBehaviour view) : base(view)
	{
	}

	public SignalsContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
	{
	}

	// This is where we can map our commands and check injection bindings.
	// Since we're extending Base Unity Context, we overrode the MapBindings() method.
	protected override void MapBindings()
	{
		LitJsonUtils.RegisterCustomImporter();
		
		// Loom is obtained during setup, ahead of the network response callbacks that post work
		// through Loom.RunOnMainThread.
		Loom.GetInstance();

		//Bind the model as a Singleton.
		InjectionBinder.Bind<Model>().ToSingleton();

		ScreenManager.Instance.CheckScale();

		InjectionBinder.Bind<GameProperties> ().ToValue (GamePropertiesFactoryBean.Create ());
		
		var gameDefManager = GameDefManager.INSTANCE;
		InjectionBinder.Bind<GameDefManager> ().ToValue(gameDefManager);
		InjectionBinder.Bind<GameOptions> ().ToValue(gameDefManager.GameOptions);

		// The i18n factory reads GameProperties and GameDefManager from the container, so this
		// must come after both bindings.
		var i18nFactory = I18nFactoryBean.Create(InjectionBinder.GetInstance<GameProperties>(), InjectionBinder.GetInstance<GameDefManager>());
		InjectionBinder.Bind<MessageSourceAccessor>().ToValue(i18nFactory.MessageSourceAccessor).ToSingleton();

		//Bind the service
		InjectionBinder.Bind<strange.examples.signals.IService>().To<strange.examples.signals.Service>().ToSingleton();

		// NetworkConfiguration binds and immediately resolves the HTTP service and the message
		// handler, so those instances are built during MapBindings.
		new NetworkConfiguration().DoContextConfig(this);

		MediationBinder.Bind<SystemUIView>().To<SystemUIMediator>();
		
		CommandBinder.Bind("Meun_Command").To<MenuCommand>();
		MediationBinder.Bind<MenuView>().To<MenuMediator>();//主界面 开始游戏 选关按钮界面

		MediationBinder.Bind<NewMenuView>().To<NewMenuMediator>();//8月3更新的主界面

		
		CommandBinder.Bind("OverUI_Command").To<OverUICommand>();
		MediationBinder.Bind<OverUIView>().To<OverUIMediator>();//死亡界面

		
		CommandBinder.Bind("TopUI_Command").To<TopUICommand>();
		
		MediationBinder.Bind<TopUIView>().To<TopUIMediator>();//游戏中界面

		CommandBinder.Bind("UIController_Command").To<UICommand>();

		CommandBinder.Bind("ShopUI_Command").To<ShopUICommand>();

		MediationBinder.Bind<ShopUIView>().To<ShopUIMediator>();


		/////////////////////8月3 改版 商城界面//////////////////////////
		
		CommandBinder.Bind("NewShopUI_Command").To<NewShopUICommand>();

		MediationBinder.Bind<NewShopUIView>().To<NewShopUIMediator>();

		InjectionBinder.Bind<SettingManager>().ToSingleton();
		
		CommandBinder.Bind("Setting_Command").To<SettingCommand>();

		MediationBinder.Bind<GameView>().To<GameMediator>();

		MediationBinder.Bind<TurnUIView>().To<TurnUIMediator>();

		// Once makes StartCommand run a single time on the context START event and then unbinds
		// it.
		CommandBinder.Bind(ContextEvent.START).To<StartCommand>().Once();

		MediationBinder.Bind<BoxGiftAdUIView>().To<BoxGiftAdUIMediator>();

		MediationBinder.Bind<BoxTxUIView>().To<BoxTxUIMediator>();

		CommandBinder.Bind("LevelUpUI_Command").To<LevelUpUICommand>();

		MediationBinder.Bind<LevelUpUIView>().To<LevelUpUIMediator>();

		// This binding gives the popup its mediator, which registers the view in the model's UI
		// dictionary when the view appears.
		MediationBinder.Bind<BoxFullLevelNowCoinUIView>().To<BoxFullLevelNowCoinUIMediator>();
		#region arena
		#region  排行榜.
		MediationBinder.Bind<TipsUIView>().To<TipsUIMediator>();
		#endregion 排行榜板

		#region 开箱页面
		MediationBinder.Bind<KeyBoxUIView>().To<KeyBoxUIMediator>();//钥匙开箱界面
		#endregion 开箱页面
		new RedArena.ArenaConfiguration().DoContextConfig(this);
		InjectionBinder.Bind<RedArenaClient>().ToSingleton();
		#endregion

		#region lottery 抽奖模块配置
		new RedLottery.RedLotteryConfiguration().DoContextConfig (this);
		// RedLotteryClient is bound without ToSingleton, unlike RedArenaClient, so each
		// GetInstance returns a new object.
		InjectionBinder.Bind<RedLotteryClient>().To<RedLotteryClient>();
		#endregion //抽奖模块

	}

	protected override void PostBindings ()
	{
		base.PostBindings ();
		
		// Resolving both clients after base.PostBindings creates them eagerly at startup.
		InjectionBinder.GetInstance<RedArenaClient>();
		InjectionBinder.GetInstance<RedLotteryClient>();	// 抽奖模块
	}
}
