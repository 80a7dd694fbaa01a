/*
 * Shows a reward popup for one item and lets the player claim it at the base amount or, after a
 * video, at a multiplied amount. InitAfterShow reads the item type, amount, claim state and
 * callback from ShowParams. InitializeView then uses the claim state to pick which claim buttons
 * and rate tips are visible, and fills in the title and amount text. Each click handler either
 * goes through ClaimReward or invokes the callback directly, then closes the panel by dispatching
 * CloseUISignal with UIName. OnHide reverses the native ad and banner changes made on show.
 */
namespace com.bribevex.Context.Game.Tower
{
    using System;
    using System.Collections;
    using com.bribevex.Common;
    using com.bribevex.Context.UI;
    using com.bribevex.SDK;
    using com.bribevex.SDK.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class ClaimItemUIView : TowerBaseUIView
    {
        [AutoUIInject("ContentPanel/TitlePanel/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("ContentPanel/TitlePanel/ItemTitleTxt")]
        public LinkImageText ItemTitleTxt;
        [AutoUIInject("ContentPanel/ItemPanel/ItemImg")]
        public Image ItemImg;
        [AutoUIInject("ContentPanel/ItemPanel/ItemNumImg/ItemNumTxt")]
        public LinkImageText ItemNumTxt;
        [AutoUIInject("ContentPanel/BottomPanel/ClaimBtnContainer/DoubleClaimBtn")]
        public EventTriggerListener DoubleClaimBtn;
        [AutoUIInject("ContentPanel/BottomPanel/ClaimBtnContainer/SingleClaimBtn")]
        public EventTriggerListener SingleClaimBtn;
        [AutoUIInject("ContentPanel/BottomPanel/ClaimBtnContainer/HasClaimedBtn")]
        public EventTriggerListener HasClaimedBtn;
        [AutoUIInject("ContentPanel/BottomPanel/ClaimBtnContainer/FiveClaimBtn")]
        public EventTriggerListener FiveClaimBtn;
        [AutoUIInject("ContentPanel/BottomPanel/ClaimBtnContainer/TenClaimBtn")]
        public EventTriggerListener TenClaimBtn;
        [AutoUIInject("ContentPanel/ItemPanel/FiveRateTipTextContainer")]
        public GameObject FiveRateTipTextContainer;
        [AutoUIInject("ContentPanel/ItemPanel/TenRateTipTextContainer")]
        public GameObject TenRateTipTextContainer;
        [AutoUIInject("ContentPanel/ItemPanel/DoubleRateTipTextContainer")]
        public GameObject DoubleRateTipTextContainer;
        [AutoUIInject("ContentPanel/ItemPanel/ItemBackground")]
        public Spine.Unity.SkeletonGraphic ItemSpine;
        [AutoUIInject("ContentPanel/ItemPanel/ItemBackgroundImg")]
        public Image ItemBackgroundImg;

        /// <summary>
        /// Read from ShowParams slot 0, default GOLD. It selects the title key, the amount text
        /// format and whether ClaimReward sends coin signals.
        /// </summary>
        private ItemType itemType;

        /// <summary>
        /// Base amount from slot 1, default 1.0. It is multiplied by the chosen rate on claim and
        /// formatted with ToLargeNum.
        /// </summary>
        private double itemNum;

        /// <summary>
        /// Read from slot 2 and used only to choose visible buttons and tips. The default is
        /// HasClaimed, so a caller that passes nothing gets only the already-claimed button.
        /// </summary>
        private ClaimState rewardClaimState;

        /// <summary>
        /// Optional callback from slot 3. It is invoked on every claim path, including
        /// HasClaimedClick where nothing is granted, and skipped when null.
        /// </summary>
        private Action onClaim;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            itemType = ShowParams.GetParam(0, ItemType.GOLD);
            itemNum = ShowParams.GetParam(1, 1.0);
            rewardClaimState = ShowParams.GetParam(2, ClaimState.HasClaimed);
            onClaim = ShowParams.GetParam(3, (Action) null);
            InitializeView();
            Model.ShowNative();
            ChannelSDK.IdiomSDKManager.removeBannerAd();
        }

        private void InitializeView()
        {
            LanguageManager.SetText(ItemTitleTxt, itemType.ToString());
            // SingleClaimBtn shows in every state except HasClaimed, so a multiplied state also
            // offers the base claim. For example, FiveRate activates SingleClaimBtn, FiveClaimBtn
            // and the five-rate tip. DoubleClaimBtn covers DoubleRate and AirDropDouble, but the
            // double tip appears only for AirDropDouble.
            HasClaimedBtn.gameObject.SetActiveSilent(rewardClaimState == ClaimState.HasClaimed);
            SingleClaimBtn.gameObject.SetActiveSilent(rewardClaimState != ClaimState.HasClaimed);
            DoubleClaimBtn.gameObject.SetActiveSilent(rewardClaimState == ClaimState.DoubleRate ||
                                                      rewardClaimState == ClaimState.AirDropDouble);
            FiveClaimBtn.gameObject.SetActiveSilent(rewardClaimState == ClaimState.FiveRate);
            TenClaimBtn.gameObject.SetActiveSilent(rewardClaimState == ClaimState.TenRate);
            FiveRateTipTextContainer.gameObject.SetActiveSilent(rewardClaimState == ClaimState.FiveRate);
            TenRateTipTextContainer.gameObject.SetActiveSilent(rewardClaimState == ClaimState.TenRate);
            DoubleRateTipTextContainer.gameObject.SetActiveSilent(rewardClaimState == ClaimState.AirDropDouble);
            ItemImg.gameObject.SetActiveSilent(true);
            // Each call starts another coroutine that spins the background image for as long as it
            // runs.
            StartCoroutine(RotateLight());
            // REDPACKET, and any type without a case, writes no amount text, so ItemNumTxt keeps
            // its previous content.
            switch (itemType)
            {
                case ItemType.GOLD:
                    LanguageManager.SetText(ItemNumTxt,
                        string.Format(ManagerMediator.TextDict.GetString(TextDictType.ClaimGold), itemNum.ToLargeNum()));
                    break;
                case ItemType.REDPACKET:
                    break;
                case ItemType.FREETANK:
                    LanguageManager.SetText(ItemNumTxt,
                        string.Format(ManagerMediator.TextDict.GetString(TextDictType.ClaimFreeTank),
                            itemNum.ToLargeNum()));
                    break;
                case ItemType.RED_PACK_CHIP:
                    LanguageManager.SetText(ItemNumTxt,
                        string.Format(ManagerMediator.TextDict.GetString(TextDictType.ClaimRedpacketChip),
                            itemNum.ToLargeNum()));
                    break;
                case ItemType.PHONE_CHIP:
                    LanguageManager.SetText(ItemNumTxt,
                        string.Format(ManagerMediator.TextDict.GetString(TextDictType.ClaimPhoneChip),
                            itemNum.ToLargeNum()));
                    break;
            }
        }

        /// <summary>
        /// Never exits on its own. The turn is 1 degree per frame, so speed follows frame rate: at
        /// 60 frames per second the image turns 60 degrees a second.
        /// </summary>
        private IEnumerator RotateLight()
        {
            while (true)
            {
                this.ItemBackgroundImg.transform.Rotate(0f, 0f, 1f);
                yield return null;
            }
        }

        public void DoubleClaimClick()
        {
            // The reward is granted and the panel closed only inside the first callback passed to
            // ShowVideNormal; the second callback is empty. The last argument tags the request by
            // button and item type, e.g. DoubleClaim_GOLD.
            Singleton<TowerModel>.Instance.ShowVideNormal(delegate
            {
                ClaimReward(2);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            }, delegate { }, "DoubleClaim_" + itemType.ToString());
        }

        public void FiveClaimClick()
        {
            Singleton<TowerModel>.Instance.ShowVideNormal(delegate
            {
                // The multiplier comes from row 1 of the air-drop table, so the award is itemNum
                // times that row's rate.
                var claimItemRate = ManagerMediator.DataManager.GetTableDataByLine<TableTemplateAirDrop>(1).rate;
                ClaimReward(claimItemRate);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            }, delegate { }, "FiveClaim_" + itemType.ToString());
        }

        public void TenClaimClick()
        {
            Singleton<TowerModel>.Instance.ShowVideNormal(delegate
            {
                // Same flow as FiveClaimClick, but the rate comes from table row 2.
                var claimItemRate = ManagerMediator.DataManager.GetTableDataByLine<TableTemplateAirDrop>(2).rate;
                ClaimReward(claimItemRate);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            }, delegate { }, "TenClaim_" + itemType.ToString());
        }

        public void SingleClaimClick()
        {
            ClaimReward();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        public void HasClaimedClick()
        {
            // Grants nothing here; it only notifies the caller and closes the panel.
            onClaim?.Invoke();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        private void ClaimReward(int rate = 1)
        {
            // Only GOLD sends signals. For example, itemNum 1500 at rate 2 passes 3000 and
            // ItemImg's position to the coin signal, and "+" plus 3000 through ToLargeNum to the
            // gold text signal. Other types reach only onClaim.
            switch (itemType)
            {
                case ItemType.GOLD:
                    SignalManager.ViewSignalManager.GetCoinShowSignal.Dispatch(itemNum * rate,
                        ItemImg.transform.position);
                    SignalManager.ViewSignalManager.ShowClaimGoldSignal.Dispatch("+" +(itemNum * rate).ToLargeNum());
                    break;
                case ItemType.REDPACKET:
                    break;
                case ItemType.FREETANK:
                    break;
                case ItemType.RED_PACK_CHIP:
                    break;
                case ItemType.PHONE_CHIP:
                    break;
            }

            onClaim?.Invoke();
        }

        private SpriteId GetSpriteId(ItemType itemType)
        {
            return SpriteId.AntiAddiction_Button_Normal_GuanBi;
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Undoes the native ad and banner changes made in InitAfterShow.
            Model.CleanNative();
            ChannelSDK.IdiomSDKManager.loadBannerAd();
        }
    }
}
