using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Keeps the canvases inside a view on the sorting layer of the canvas the view sits in.
    /// </summary>
    public class AutoSetSortingLayerComponent : MonoBehaviour
    {
        public void AutoReset()
        {
            Canvas parentCanvas = null == transform.parent ? null : transform.parent.GetComponentInParent<Canvas>();
            if (null == parentCanvas)
            {
                return;
            }
            foreach (Canvas canvas in GetComponentsInChildren<Canvas>(true))
            {
                canvas.sortingLayerName = parentCanvas.sortingLayerName;
            }
        }
    }
}
