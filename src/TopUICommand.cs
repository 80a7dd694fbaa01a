using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Runs on TopUI_Command (sent by the top bar when it registers): fly effects asked for by any
/// screen are played by the top bar.
/// </summary>
public class TopUICommand : EventCommand
{
    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(ApplicationCmd.TopUI_Command_FlyEffect, OnFlyEffect);
    }

    void OnFlyEffect(IEvent evt)
    {
        dispatcher.Dispatch(ApplicationCmd.TopUI_FlyEffect, evt.data);
    }
}
