/*
 * Stays alive after Execute through Retain and forwards each ShopUI_ToOtherScreen event's data,
 * unchanged, as UIController_ToOtherScreen.
 */
using Mmo;
using strange.extensions.command.impl;
using strange.extensions.dispatcher;
using strange.extensions.dispatcher.eventdispatcher.api;

public class NewShopUICommand : EventCommand
{
	[Inject]
	public Model model { get; set; }

	public override void Execute()
	{
		Retain();
		dispatcher.AddListener("ShopUI_ToOtherScreen", Shop_ShopToOtherScreen);
	}
	
	void Shop_ShopToOtherScreen(IEvent evt)
	{
		dispatcher.Dispatch("UIController_ToOtherScreen", evt.data);
	}
}
