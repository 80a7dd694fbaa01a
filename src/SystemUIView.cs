/*
 * A view that holds only an injected event dispatcher; its Init does nothing.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class SystemUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    internal void Init()
    {

    }
}
