/*
 * Holds the cash-out rules popup and CashElement, one tier button on the cash-out screen.
 * TiXianDesUIView only scales its panel in on show and closes through the UI close signal.
 * CashElement.Refresh draws a tier from TowerModel for a 1-based slot index and a tab type: 1 is
 * the red-coin tab, and any other value is the second tab. When the slot matches
 * TowerModel.curSelectIndex, Refresh writes that tier's charge id into TowerModel.curChargeID. A
 * click is either blocked with a prompt or, on the second tab, selects the slot, and then
 * RefreshCashListSignal is dispatched so all slots are redrawn.
 */
using com.bribevex.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Tower
{
    public class TiXianDesUIView : TowerBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg")]
        public Transform Content;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // The panel starts at zero scale and tweens to full size over 0.3 seconds whenever the
            // popup is shown.
            Content.localScale = Vector3.zero;
            Content.DOScale(1f, 0.3f);

        }
        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }
    /// <summary>
    /// One withdrawal slot. On tab 1 the selectable positions run in sequence. Slot 1 covers
    /// curSelectIndex 1 to 5, slot 2 covers 6 to 8, and slot k from 3 up covers k+6. In every tab-1
    /// case curChargeID becomes curSelectIndex + 1.
    /// </summary>
    public class CashElement : AutoInjectUI
    {
        [AutoUIInject(true)]
        public Image Icon;
        [AutoUIInject(true)]
        public EventTriggerListener Btn;
        [AutoUIInject("Newer")]
        public GameObject Newer;
        [AutoUIInject("Already")]
        public GameObject Already;
        [AutoUIInject("Num")]
        public LinkImageText Num;
        [AutoUIInject("Count")]
        public GameObject CountObj;
        [AutoUIInject("Count/Text")]
        public LinkImageText RemainCount;

        /// <summary>
        /// Set by Refresh and read by ClickEvent, so a click acts on the slot and tab last drawn.
        /// </summary>
        int tabType;
        int index;
        public void Refresh(int _index,int _type)
        {
            index = _index;
            tabType = _type;
            // Every overlay is hidden first, and each branch below shows only what it needs, so a
            // redraw leaves nothing from the previous state.
            GameObjectHelper.SetActiveSilent(CountObj, false);
            GameObjectHelper.SetActiveSilent(Newer, false);
            GameObjectHelper.SetActiveSilent(Already, false);
            if (_type==1)
            {
                if (_index == 1)
                {
                    // The first tier can be used 5 times. With GetTiXianFirstCount 2, the slot
                    // shows 3 uses left. It counts as selected when curSelectIndex is 3, and then
                    // curChargeID becomes 4.
                    if (Singleton<TowerModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        GameObjectHelper.SetActiveSilent(CountObj, true);
                        RemainCount.text = string.Format("剩余{0}次", 5 - Singleton<TowerModel>.Instance.GetTiXianFirstCount());
                        if (1 + Singleton<TowerModel>.Instance.GetTiXianFirstCount() == Singleton<TowerModel>.Instance.curSelectIndex)
                        {
                            Singleton<TowerModel>.Instance.curChargeID = 2 + Singleton<TowerModel>.Instance.GetTiXianFirstCount();
                            RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu01);
                        }
                    }
                    else
                    {
                        GameObjectHelper.SetActiveSilent(CountObj, false);
                        RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu03);
                        GameObjectHelper.SetActiveSilent(Already, true);
                    }
                    // Slot 1 always shows the first tier amount, tiXianMoney1[0], which matches
                    // curSelectIndex 1.
                    Num.text = string.Format("{0}元", Singleton<TowerModel>.Instance.tiXianMoney1[0]);
                }
                else if (_index == 2)
                {
                    // The second tier can be used 3 times. With GetTiXianSecondCount 1, it shows 2
                    // uses left. It counts as selected when curSelectIndex is 7, and then
                    // curChargeID becomes 8; otherwise it gets the AnNiu02 sprite.
                    if (Singleton<TowerModel>.Instance.GetTiXianSecondCount() < 3)
                    {
                        GameObjectHelper.SetActiveSilent(CountObj, true);
                        RemainCount.text = string.Format("剩余{0}次", 3 - Singleton<TowerModel>.Instance.GetTiXianSecondCount());
                        if (6 + Singleton<TowerModel>.Instance.GetTiXianSecondCount() == Singleton<TowerModel>.Instance.curSelectIndex)
                        {
                            Singleton<TowerModel>.Instance.curChargeID = 7 + Singleton<TowerModel>.Instance.GetTiXianSecondCount();
                            RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu01);
                        }
                        else
                        {
                            RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu02);
                        }
                    }
                    else
                    {
                        GameObjectHelper.SetActiveSilent(CountObj, false);
                        RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu03);
                        GameObjectHelper.SetActiveSilent(Already, true);
                    }
                    // tiXianMoney1[5] is the amount at curSelectIndex 6, where the second tier
                    // starts.
                    Num.text = string.Format("{0}元", Singleton<TowerModel>.Instance.tiXianMoney1[5]);
                    
                }
                else
                {
                    // Once the second tier is used up, slot 3 gets the AnNiu01 sprite and the
                    // later slots get AnNiu02. Before that, every later slot gets AnNiu02.
                    if (Singleton<TowerModel>.Instance.GetTiXianSecondCount() >= 3)
                    {
                        if (_index==3)
                        {
                            RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu01);
                        }
                        else
                        {
                            RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu02);
                        }
                    }
                    else
                    {
                        RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu02);
                    }
                    // The Newer marker shows on slots 3 to 5 but not on slot 6.
                    if (index!=6)
                    {
                        GameObjectHelper.SetActiveSilent(Newer, true);
                    }
                   
                    // Slot k reads tiXianMoney1[k+5]. Slot 3 reads index 8, which matches its
                    // curSelectIndex 9. When selected, slot 3 sets curChargeID to 10.
                    Num.text = string.Format("{0}元", Singleton<TowerModel>.Instance.tiXianMoney1[_index + 5]);
                    if (_index + 6 == Singleton<TowerModel>.Instance.curSelectIndex)
                    {
                        Singleton<TowerModel>.Instance.curChargeID = _index + 7;
                    }
                }
            }
            else
            {
                // On the second tab the slot number is the selection itself. Slot 2 selected gives
                // curChargeID 20, and its amount comes from tiXianMoney2[1].
                if (_index == Singleton<TowerModel>.Instance.curSelectIndex)
                {
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu01);
                    Singleton<TowerModel>.Instance.curChargeID = 18+ index;
                }
                else
                {
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_QianBao_AnNiu02);
                }
                Num.text = string.Format("{0}元", Singleton<TowerModel>.Instance.tiXianMoney2[_index - 1]);
            }
            // The click delegate is assigned with = on every Refresh, so it replaces the previous
            // one rather than adding another.
            Btn.OnClickDelegate = (go, data) => {
                ClickEvent();
            };
        }
        /// <summary>
        /// On tab 1 a click never changes the selection. Slot 1 ignores clicks once its 5 uses are
        /// gone. Slot 2 prompts "withdraw the previous tier first" while the first tier is
        /// unfinished and ignores clicks once its own 3 uses are gone. Slots 3 and up prompt while
        /// either earlier tier is unfinished, and slots above 3 always prompt.
        /// </summary>
        private void ClickEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (tabType==1)
            {
                if (index == 1)
                {
                    if (Singleton<TowerModel>.Instance.GetTiXianFirstCount() >= 5)
                    {
                        return;
                    }
                }
                else if (index == 2)
                {
                    if (Singleton<TowerModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    if (Singleton<TowerModel>.Instance.GetTiXianSecondCount() >= 3)
                    {
                        return;
                    }
                }
                else
                {
                    if (Singleton<TowerModel>.Instance.GetTiXianFirstCount() < 5)
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    if (Singleton<TowerModel>.Instance.GetTiXianSecondCount() < 3)
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                    if (index>3)
                    {
                        Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先提现上一档位");
                        return;
                    }
                }
                
            }
            else
            {
                // Selecting slot 3 on the second tab sets curSelectIndex 3 and curChargeID 21, the
                // same 18 + index rule used in Refresh.
                Singleton<TowerModel>.Instance.curSelectIndex = index;
                Singleton<TowerModel>.Instance.curChargeID = 18 + index;
            }
            // Every click that is not returned early ends here. TiXianUIView.RefreshCashList is
            // subscribed to this signal and redraws all slots with the current selection.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshCashListSignal.Dispatch();
        }
    }
}
