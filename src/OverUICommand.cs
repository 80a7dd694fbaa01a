using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Runs on OverUI_Command: the over screen's switches go to the UI controller.
/// </summary>
public class OverUICommand : EventCommand
{
    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(ApplicationCmd.OverUI_OverToOtherScreen, OnOverToOtherScreen);
    }

    void OnOverToOtherScreen(IEvent evt)
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_ToOtherScreen, evt.data);
    }
}
