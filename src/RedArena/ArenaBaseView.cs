/*
 * Gives every arena panel a shared show and hide routine. Open and Close switch a CanvasGroup and
 * the GameObject together, announce the change on the view's own dispatcher, then call an
 * overridable hook. Subclasses use contextDispatcher for app-wide requests and eventDispatcher for
 * per-view events.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using IDispatcher = strange.extensions.dispatcher.api.IDispatcher;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace RedArena {
public class ArenaBaseView : View {
    public const string ViewOpen = "ViewOpen";
    public const string ViewClose = "ViewClose";

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher { get; set; }

    private IEventDispatcher _eventDispatcher;

    /// <summary>
    /// Created lazily when injection has not supplied one, so Open and Close can dispatch even on a
    /// view that was never injected.
    /// </summary>
    [Inject]
    public IEventDispatcher eventDispatcher {
        get {
            if (_eventDispatcher == null) {
                _eventDispatcher = new EventDispatcher();
            }
            return _eventDispatcher;
        }
        set => _eventDispatcher = value;
    }

    private CanvasGroup _canvasGroup;

    /// <summary>
    /// Reuses an existing CanvasGroup on the object and adds one only when none is present.
    /// </summary>
    private CanvasGroup canvasGroup {
        get {
            if (_canvasGroup == null) {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            if (_canvasGroup == null) {
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }

    public void Open() {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;
        gameObject.SetActive(true);
        // Dispatched after activation, so listeners see the view already active; OnOpen runs last.
        eventDispatcher.Dispatch(ViewOpen, this);
        OnOpen();
    }

    protected virtual void OnOpen() {
    }

    public void Close() {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
        gameObject.SetActive(false);
        eventDispatcher.Dispatch(ViewClose, this);
        OnClose();
    }

    protected virtual void OnClose() {
    }
}
}
