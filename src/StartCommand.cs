using strange.extensions.command.impl;

/// <summary>
/// Runs once on the context's START: starts the command relays that nothing else dispatches, signs
/// this device in to the Ball2k server (its token opens every other request), then lets model
/// changes save (loading is over by now).
/// </summary>
public class StartCommand : EventCommand
{
    [Inject]
    public Ball2kMessageSender MessageSender { get; set; }

    public override void Execute()
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_Command);
        dispatcher.Dispatch(ApplicationCmd.OverUI_Command);
        dispatcher.Dispatch(ApplicationCmd.LevelUpUI_Command);
        dispatcher.Dispatch(ApplicationCmd.ShopUI_Command);
        dispatcher.Dispatch(ApplicationCmd.NewShopUI_Command);
        dispatcher.Dispatch(ApplicationCmd.Setting_Command);
        MessageSender.CsAccountSignInSocial(null, GameUtils.GetUDID());
        ApplicationCmd.ifDisPatchSaveData = true;
    }
}
