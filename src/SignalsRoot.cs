using strange.extensions.context.impl;

/// <summary>
/// The Ball2k context view (the scene object tagged "ContextView"): builds the root context when it wakes.
/// </summary>
public class SignalsRoot : ContextView
{
    void Awake()
    {
        context = new SignalsContext(this);
    }
}
