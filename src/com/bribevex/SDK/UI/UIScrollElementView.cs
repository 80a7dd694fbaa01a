/*
 * Subclasses supply the prefab path, the row count and per-row setup and teardown by overriding
 * the virtual members, since the base returns no path and zero rows. Each InitUIWrapContent call
 * tears down all old rows before building new ones, so row i is always made with index i.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// A scrolling list: InitUIWrapContent rebuilds ElementCount() rows from the element prefab
    /// under the scroll content ("Viewport/Content", else the list's own Transform).
    /// </summary>
    public class UIScrollElementView : UIElementView
    {
        /// <summary>
        /// These are the rows of the last build, in index order; they are owned here and destroyed
        /// on the next build.
        /// </summary>
        private readonly List<GameObject> _elements = new List<GameObject>();

        public UIScrollElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
            : base(elementViewTransform, onClickDelegate)
        {
        }

        public virtual string GetElementPrefabResourcePath()
        {
            return null;
        }

        public virtual int ElementCount()
        {
            return 0;
        }

        public virtual void OnInitializeElement(GameObject go, int dataIndex)
        {
        }

        public virtual void OnDestroyElement(GameObject go, int elementIndex)
        {
        }

        public void InitUIWrapContent()
        {
            InitUIWrapContent(null, true);
        }

        /// <summary>
        /// The rows are made again from the current data; param is not read here.
        /// </summary>
        public void InitUIWrapContent(object param, bool isResetPosition)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                // OnDestroyElement runs while the row still exists. Object.Destroy only takes
                // effect at the end of the frame, so old and new rows share that frame.
                OnDestroyElement(_elements[i], i);
                Object.Destroy(_elements[i]);
            }
            _elements.Clear();
            GameObject prefab = Resources.Load<GameObject>(GetElementPrefabResourcePath());
            if (null == prefab)
            {
                // The old rows are already gone at this point, so a missing prefab leaves the list
                // empty.
                return;
            }
            // When there is no Viewport/Content child, the rows go straight under the list's own
            // Transform.
            Transform content = Transform.Find("Viewport/Content") ?? Transform;
            int count = ElementCount();
            for (int i = 0; i < count; i++)
            {
                GameObject go = Object.Instantiate(prefab, content);
                // Names are the prefab name plus the index, for example Row0, Row1 and so on.
                go.name = prefab.name + i;
                // This makes the copies show even when the prefab is saved inactive.
                go.SetActive(true);
                _elements.Add(go);
                OnInitializeElement(go, i);
            }
            if (isResetPosition)
            {
                // Puts the content back at its parent's origin.
                content.localPosition = Vector3.zero;
            }
        }
    }
}
