using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Runs on ShopUI_Command: the shop's screen switches go to the UI controller.
/// </summary>
public class ShopUICommand : EventCommand
{
    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(ApplicationCmd.ShopUI_ToOtherScreen, OnShopToOtherScreen);
    }

    void OnShopToOtherScreen(IEvent evt)
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_ToOtherScreen, evt.data);
    }
}
