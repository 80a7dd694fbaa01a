/*
 * Drives a three-card lucky draw panel. Init reads the stored draw data, remembers the prize
 * amount and lays out the default card faces. Refresh then uses signLuckCount to choose between
 * the free button, the video button and the limit notice. Clicking a card records the draw and
 * picks a prize row from TableTemplateMyRedPacketLuck by weight. PlayXuanZhong then shows that
 * prize on the clicked card and the other two outcomes on the remaining cards. OpenPai grants gold
 * through the claim UI and refreshes, and a successful video replays the draw-start animation.
 */
using com.bribevex.Activity;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Activity
{
    public class OneDrawElementView : UIElementView
    {

        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Close;
        [AutoUIInject("Panel/ChouQu")]
        public Animation ChouQu;
        [AutoUIInject("Panel/ChouQu/Text")]
        public Text ChouQuValue;
        [AutoUIInject("Panel/ChouQu/Elements/ChouQuBtn")]
        public EventTriggerListener ChouQuBtn;
        [AutoUIInject("Panel/ChouQu/Elements/Video")]
        public EventTriggerListener Video;

        /// <summary>
        /// These arrays share one path pattern, so the same index refers to the same card in each.
        /// </summary>
        [AutoUIInject("Panel/ChouQu/Elements/Element?", 1, 3)]
        public EventTriggerListener[] ClickElements;
        [AutoUIInject("Panel/ChouQu/Elements/Element?", 1, 3)]
        public Image[] Elements;
        [AutoUIInject("Panel/ChouQu/Elements/Element?/Show", 1, 3)]
        public GameObject[] Shows;
        [AutoUIInject("Panel/ChouQu/Elements/Element?/Show/Icon", 1, 3)]
        public Image[] Icons;
        [AutoUIInject("Panel/ChouQu/Elements/Element?/Show/Name/Text", 1, 3)]
        public Text[] Names;
        [AutoUIInject("Panel/ChouQu/Elements/Element?", 1, 3)]
        public Animator[] Animators;

        [AutoUIInject("Panel/ChouQu/WenHaos")]
        public GameObject WenHaos;
        [AutoUIInject("Panel/ChouQu/ShangXian")]
        public GameObject ShangXian;
        [AutoUIInject("Panel/ChouQu/ShangXian/Content/TiaoJian")]
        public Text TiaoJian;
        [AutoUIInject("Panel/ChouQu/ShangXian/ZhuLi")]
        public EventTriggerListener ZhuLi;


        /// <summary>
        /// Holds the prize row chosen by the last click. OpenPai reads it and then clears it.
        /// </summary>
        public TableTemplateMyRedPacketLuck _redPacketLuck;


        private PhoneChipSignData _data;
        GameConstantsConfig _config;
        public OneDrawElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        PhoneChipLocalData baseData;
        bool _isFree;
        int _index;
        float _money;

        public void Init(float money)
        {
            baseData = Singleton<ActivityModel>.Instance.localActivityData.phoneChipLocalData;
            // _data must be set before Refresh below, because Refresh reads signLuckCount from it.
            _data = Singleton<ActivityModel>.Instance.localActivityData.redPacketSignData;
            _config = ManagerMediator.DataManager.ConfigManager.GameConstantsConfig;
            _money = money;


            Refresh();

            ChouQuValue.text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketHuoDeOpportunity, money);

            // Default layout before any draw: slot 0 empty, slot 1 money, slot 2 gold.
            SetEmpty(0);
            SetJinBi(2);
            SetMoney(1);
            SetPaiImage(true);

            GameObjectHelper.SetActiveSilent(Transform.gameObject, true);
        }



        public void Refresh()
        {
            _isFree = _data.signLuckCount < ActivityModel.SHI_YUAN_TI_XIAN_EVERYDAY_FREE_NUM;


            var beNext = _data.signLuckCount < ActivityModel.SHI_YUAN_TI_XIAN_EVERYDAY_NUM_MAX;

            // Below the free limit only the plain button shows. From there up to the maximum only
            // the video button shows. At the maximum both buttons hide and ShangXian appears.
            GameObjectHelper.SetActiveSilent(ShangXian, !beNext);
            GameObjectHelper.SetActiveSilent(ChouQuBtn.gameObject, beNext && _isFree);
            GameObjectHelper.SetActiveSilent(Video.gameObject, beNext && !_isFree);

            GameObjectHelper.SetActiveSilent(Close.gameObject, true);
        }

        public void PlayChouQu()
        {
            SetPaiImage(true);
            ChouQu.Play("OneDrawChouQu");
            GameObjectHelper.SetActiveSilent(Close.gameObject, false);
        }

        public void PlayWenHao()
        {
            // Re-enables the card clicks that ClickEvent turned off.
            baseData.IsCashOutCanClick = true;
            ChouQu.Play("OneDrawChouQuWenHaoAnimation");
            Elements[0].rectTransform.anchoredPosition = new Vector2(-215.7f, 0);
            Elements[1].rectTransform.anchoredPosition = new Vector2(3.5f, 0);

        }
        public void SetPai()
        {
            SetPaiImage(false);
        }

        /// <summary>
        /// true restores the sliced images with their faces shown. false switches to simple images
        /// and hides the faces. Either way, every card animator is disabled.
        /// </summary>
        public void SetPaiImage(bool isInit = true)
        {
            for (int i = 0; i < Elements.Length; i++)
            {
                Elements[i].type = isInit ? Image.Type.Sliced : Image.Type.Simple;
                GameObjectHelper.SetActiveSilent(Shows[i], isInit);
                Animators[i].enabled = false;
            }
        }


        public void ClickEvent(int index)
        {
            _index = index;
            baseData.IsCashOutCanClick = false;
            ChouQu.Stop();

            GameObjectHelper.SetActiveSilent(WenHaos, false);
            // The count and time are saved before the reveal animation runs, so the draw is stored
            // even if the animation never finishes.
            Singleton<ActivityModel>.Instance.localActivityData.redPacketSignData.signLuckCount++;

            Singleton<ActivityModel>.Instance.localActivityData.redPacketSignData.signLuckTime = ManagerMediator.SystemTimeManager.ServerTime;

            Singleton<ActivityModel>.Instance.SaveData();

            foreach (var e in Elements)
            {
                // Resets every card to unit scale before the reveal.
                e.transform.localScale = Vector2.one;
            }

            PlayXuanZhong(GetCashOutIndex());
        }


        /// <summary>
        /// Returns a zero-based index (TemplateId - 1). The int overload of Range excludes
        /// WeightTotle, rows with weight 0 or less are skipped, and the first row whose running
        /// total exceeds random wins. Example: with weights 50, 0, 30 and random 60, 50 is not
        /// above 60, the zero row is skipped, and 80 is above 60, so TemplateId 3 gives 2.
        /// </summary>
        public int GetCashOutIndex()
        {
            int outValue = -1;
            // If random falls at or beyond the sum of the positive weights, no row matches,
            // outValue stays -1 and another number is drawn.
            while (outValue == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateMyRedPacketLuck>(outValue + 1).Weight <= 0)
            {
                int random = UnityEngine.Random.Range(0, TableTemplateMyRedPacketLuck.WeightTotle);

                var wight = 0;
                var isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateMyRedPacketLuck>((tableRow) =>
                {
                    if (tableRow.Weight <= 0)
                    {
                        return;
                    }

                    wight += tableRow.Weight;

                    // isDone stops later rows from overwriting the first match, because the
                    // callback keeps running for every row.
                    if (!isDone && wight > random)
                    {
                        outValue = tableRow.TemplateId - 1;
                        isDone = true;
                    }
                }, null);
            }
            return outValue;
        }




        public void PlayXuanZhong(int index)
        {
            // Adds back the 1 that GetCashOutIndex subtracted.
            _redPacketLuck = ManagerMediator.DataManager.GetTableData<TableTemplateMyRedPacketLuck>(index + 1);
            if (_redPacketLuck == null) return;


            // The clicked card shows the drawn outcome and the other two take the remaining
            // outcomes in cyclic order. For example, clicking card 1 with GOLD gives card 1 gold,
            // card 2 empty and card 0 money. Any ItemType other than EMPTY or GOLD counts as
            // money.
            if (_redPacketLuck.ItemType == "EMPTY")
            {
                SetEmpty(_index);
                SetJinBi((_index + 1) % 3);
                SetMoney((_index + 2) % 3);
            }
            else if (_redPacketLuck.ItemType == "GOLD")
            {
                SetJinBi(_index);
                SetEmpty((_index + 1) % 3);
                SetMoney((_index + 2) % 3);
            }
            else
            {
                SetMoney(_index);
                SetEmpty((_index + 1) % 3);
                SetJinBi((_index + 2) % 3);
            }

            // Only the clicked card's animator is enabled and restarted from time 0.
            Animators[_index].enabled = true;
            Animators[_index].Play("OneDrawOpen", 0, 0f);
        }

        void SetJinBi(int index)
        {
            Names[index].text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketDaLiangJinBi);
            Icons[index].transform.localScale = new Vector2(0.5f, 0.5f);
        }

        void SetEmpty(int index)
        {
            Names[index].text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketThankEnjoy);
            Icons[index].transform.localScale = Vector2.one;
        }


        void SetMoney(int index)
        {
            // Uses the amount stored by Init, so Init must run first.
            Names[index].text = ManagerMediator.TextDict.GetString(TextDictType.MyRedPacketOneYuanTiXian, _money);
            Icons[index].transform.localScale = new Vector2(1.6f, 1.6f);
        }


        public void OpenPai()
        {
            // Only GOLD opens a claim screen, with Count converted to double as the amount.
            if (_redPacketLuck != null && _redPacketLuck.ItemType == "GOLD")
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = UIDefine.Name.ClaimItem,
                    ShowParams = new object[] {
                        ItemType.GOLD,
                        (double)_redPacketLuck.Count,
                        ClaimState.OnlySingleRate
                    }
                });
            }

            // Cleared so that a second OpenPai without a new draw grants nothing.
            _redPacketLuck = null;

            Refresh();
        }


        public void CloseOneDraw()
        {
            GameObjectHelper.SetActiveSilent(Transform.gameObject, false);
        }


        public void ShowVideo()
        {
            // On success the draw-start animation plays. On failure ShowVideoFail does nothing and
            // the panel stays as it is.
            Singleton<TowerModel>.Instance.ShowVideNormal(ShowVideoSuccess, ShowVideoFail, "cashoutOpportunity", VideoType.NORMAL);
        }

        void ShowVideoSuccess()
        {
            PlayChouQu();
        }

        public void ShowVideoFail()
        {

        }




    }
}
