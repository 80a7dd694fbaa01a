/*
 * Wallet withdrawal list with one row per TowerModel.walletCashData entry; each row is given the
 * owning WalletUIView and a 1-based row number.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class WalletScrollView : UIScrollElementView
    {
        WalletUIView walletUIView = null;
        public WalletScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
                : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh(WalletUIView _walletUIView)
        {
            // Stored before InitUIWrapContent so rows initialized from then on receive this view
            // rather than null.
            walletUIView = _walletUIView;
            InitUIWrapContent();
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.WalletElementPath;
        }

        public override int ElementCount()
        {
            return Singleton<TowerModel>.Instance.walletCashData.Count;
        }

        public override void OnInitializeElement(GameObject go, int dataIndex)
        {
            base.OnInitializeElement(go, dataIndex);
            // dataIndex is 0-based, so the first row gets 1, which matches WalletElement's index -
            // 1 lookup.
            go.TouchAutoInjectUI<WalletElement>().Refresh(walletUIView , dataIndex + 1);
        }

    }
}
