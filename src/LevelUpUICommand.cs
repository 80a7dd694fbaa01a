using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Runs on LevelUpUI_Command: the level-up screen's switches go to the UI controller.
/// </summary>
public class LevelUpUICommand : EventCommand
{
    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(ApplicationCmd.LevelUpUI_LevelUpToOtherScreen, OnLevelUpToOtherScreen);
    }

    void OnLevelUpToOtherScreen(IEvent evt)
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_ToOtherScreen, evt.data);
    }
}
