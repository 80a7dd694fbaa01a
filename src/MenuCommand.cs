using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Runs on Meun_Command: the menu's screen switches go to the UI controller, and its start
/// button starts the board.
/// </summary>
public class MenuCommand : EventCommand
{
    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(ApplicationCmd.Menu_MoveToOtherScreen, OnMoveToOtherScreen);
        dispatcher.AddListener(ApplicationCmd.Menu_StartGame, OnStartGame);
    }

    void OnMoveToOtherScreen(IEvent evt)
    {
        dispatcher.Dispatch(ApplicationCmd.UIController_ToOtherScreen, evt.data);
    }

    void OnStartGame()
    {
        dispatcher.Dispatch(ApplicationCmd.MainGame_GameStart);
    }
}
