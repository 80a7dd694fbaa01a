/*
 * Work list with exactly five rows built from the work element prefab. Each row gets a 1-based
 * number when it is initialized, and its countdown is stopped through WorkElement.OnHide when it
 * is destroyed.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class WorkScrollView : UIScrollElementView
    {
        public WorkScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
                : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh()
        {
            InitUIWrapContent();
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.WorkElementPath;
        }

        public override int ElementCount()
        {
            // Fixed count: rows 1 to 5, which WorkElement maps to task slots 4 to 8 and job ids 5
            // to 9.
            return 5;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go, dataIndex);
            go.TouchAutoInjectUI<WorkElement>().Refresh(dataIndex + 1);
        }

        public override void OnDestroyElement(GameObject go, int elementIndex)
        {
            base.OnDestroyElement(go, elementIndex);
            // Stops the per-row countdown of this element when it is destroyed, using the row
            // number the element stored during Refresh.
            go.TouchAutoInjectUI<WorkElement>().OnHide();
        }

    }
}
