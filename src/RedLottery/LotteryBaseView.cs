/*
 * Base view for lottery screens that shows and hides itself through a CanvasGroup and reports each
 * change. Open and Close set alpha, raycast blocking and interactivity together and toggle the
 * GameObject. They then dispatch ViewOpen or ViewClose on eventDispatcher, with the view as
 * payload, before calling the OnOpen or OnClose hook for subclasses.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using IEventDispatcher = strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher;

namespace RedLottery
{
    public class LotteryBaseView : View
    {
        public const string ViewOpen = "ViewOpen";
        public const string ViewClose = "ViewClose";

        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
        public new strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher contextDispatcher { get; set; }

        [Inject]
        public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher eventDispatcher
        {
            get
            {
                // When injection has not supplied a dispatcher, a private EventDispatcher is
                // created on first read, so Open and Close can always dispatch. Listeners then
                // have to subscribe through this property to hear ViewOpen and ViewClose.
                if (_eventDispatcher == null)
                {
                    _eventDispatcher = new EventDispatcher();
                }
                return _eventDispatcher;
            }
            set { _eventDispatcher = value; }
        }

        private IEventDispatcher _eventDispatcher;
        // ReSharper disable once InconsistentNaming
        private CanvasGroup _canvasGroup;

        private CanvasGroup canvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }

                // If the GameObject has no CanvasGroup, one is added, so this property never
                // returns null.
                if (_canvasGroup == null)
                {
                    _canvasGroup = gameObject.AddComponent<CanvasGroup>();
                }

                return _canvasGroup;
            }
        }

        public void Open()
        {
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = true;
            gameObject.SetActive(true);
            eventDispatcher.Dispatch(ViewOpen, this);
            OnOpen();
        }

        protected virtual void OnOpen()
        {
        }

        public void Close()
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;
            gameObject.SetActive(false);
            eventDispatcher.Dispatch(ViewClose, this);
            OnClose();
        }

        protected virtual void OnClose()
        {
        }
    }
}
