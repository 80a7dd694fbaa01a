using strange.extensions.mediation.impl;

/// <summary>
/// Mediator of the system view; the view has nothing to set up beyond Init.
/// </summary>
public class SystemUIMediator : EventMediator
{
    [Inject]
    public SystemUIView view { get; set; }

    public override void OnRegister()
    {
        view.Init();
    }
}
