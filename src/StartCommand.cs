using strange.extensions.command.impl;

/// <summary>
/// Runs once on the context's START: starts the command relays that nothing else dispatches, then
/// lets model changes save (loading is over by now).
/// </summary>
public class StartCommand : EventCommand
{
    public override void Execute()
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_Command);
        dispatcher.Dispatch(ApplicationCmd.OverUI_Command);
        dispatcher.Dispatch(ApplicationCmd.LevelUpUI_Command);
        dispatcher.Dispatch(ApplicationCmd.ShopUI_Command);
        dispatcher.Dispatch(ApplicationCmd.NewShopUI_Command);
        dispatcher.Dispatch(ApplicationCmd.Setting_Command);
        ApplicationCmd.ifDisPatchSaveData = true;
    }
}
