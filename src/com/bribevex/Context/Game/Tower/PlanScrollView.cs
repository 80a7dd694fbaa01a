/*
 * Fills a scrolling list with exactly four plan rows built from the plan element prefab, each
 * refreshed with a 1-based row number; Refresh rebuilds the list through the base wrap-content
 * setup.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class PlanScrollView : UIScrollElementView
    {
        public PlanScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
                : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh()
        {
            InitUIWrapContent();
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.PlanElementPath;
        }

        public override int ElementCount()
        {
            // Hard-coded row count, so PlanElement.Refresh only ever receives the numbers 1 to 4.
            return 4;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go, dataIndex);
            // dataIndex is 0-based, so the first row receives 1 and the last receives 4.
            go.TouchAutoInjectUI<PlanElement>().Refresh(dataIndex+1);
        }
    }
}
