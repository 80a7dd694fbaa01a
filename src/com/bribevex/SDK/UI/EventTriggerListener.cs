using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Click receiver of a UI element. The injection of a view wires OnClickDelegate to the view's
    /// OnClick; a view may replace it with its own handler.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

        public PointerDelegate OnClickDelegate;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (null != OnClickDelegate)
            {
                OnClickDelegate(gameObject, eventData);
            }
        }
    }
}
