/*
 * Drives the tower scene's main screen. InitAfterShow runs start-up in a fixed order: restores the
 * free and video red-packet counts, starts music and SDKs, loads the avatar, fills money, red
 * dots, experience bar and level, may open the seven-day sign window, loads the banner, starts the
 * cash pulse, and finally dispatches the mission refresh and allows firing. Update keeps two
 * timers: a 15-second one on the model that saves base info and may award a video red packet, and
 * a one-second one that adds online work time. Public button handlers play the click sound, then
 * open windows through UISignalManager or toggle settings; public refresh methods redraw single
 * widgets from Model.
 */
using System.Collections;
using com.bribevex.Activity;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using static com.bribevex.Common.ConfigManager;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Tower
{
    // 爬塔场景 主ui
    public class TowerMainUIView : TowerBaseUIView
    {
        [AutoUIInject("RedPacketButtonElementView")]
        public RedPacketButtonElementView RedPacketButtonView;

        [AutoUIInject("Top/MoneyNum/Value")]
        public Text MoneyNum;

        [AutoUIInject("Top/MoneyNum/Icon")]
        public Transform MoneyIcon;

        [AutoUIInject("Top/MoneyNum")]
        public EventTriggerListener RedPacket;

        [AutoUIInject("Top/SettingBtn")]
        public EventTriggerListener SettingBtn;

        /// <summary>
        /// Same object as SettingBtn; its sprite shows whether the settings panel is open.
        /// </summary>
        [AutoUIInject("Top/SettingBtn")]
        public Image SettingImage;

        [AutoUIInject("Top/MoneyNum/Cash")]
        public EventTriggerListener btnCash;

        /// <summary>
        /// Same object as btnCash; this transform is what Bigger and Smaller scale.
        /// </summary>
        [AutoUIInject("Top/MoneyNum/Cash")]
        public Transform CashAni;

        [AutoUIInject("ActivityButtons/ActivityTip")]
        public ActivityTip ActivityTip;

        [AutoUIInject("ActivityButtons/HongBaoQiangDuo")]
        public EventTriggerListener HongBaoQiangDuo;

        [AutoUIInject("Top/HeadBg/HeadMask/HeadIcon")]
        public Image HeadIcon;

        [AutoUIInject("Top/Setting")]
        public GameObject Setting;

        [AutoUIInject("Top/Activity/SignBtn")]
        public EventTriggerListener SignBtn;

        [AutoUIInject("Top/Activity/RecRedBtn")]
        public EventTriggerListener FreeRecRedBtn;

        [AutoUIInject("Top/Activity/WalletBtn")]
        public EventTriggerListener WalletBtn;

        [AutoUIInject("Top/Activity/RedPackBtn")]
        public EventTriggerListener VideoRedPackBtn;

        [AutoUIInject("Top/Setting/MusicBtn")]
        public EventTriggerListener MusicBtn;

        [AutoUIInject("Top/Setting/EffectBtn")]
        public EventTriggerListener EffectBtn;

        [AutoUIInject("Top/Setting/ShakeBtn")]
        public EventTriggerListener ShakeBtn;

        [AutoUIInject("Top/Setting/MusicBtn")]
        public Image MusicImage;

        [AutoUIInject("Top/Setting/EffectBtn")]
        public Image EffectImage;

        [AutoUIInject("Top/Setting/ShakeBtn")]
        public Image ShakeImage;

        [AutoUIInject("Top/Activity/SignBtn/RedDot")]
        public GameObject SignRedDot;

        [AutoUIInject("Top/Activity/WalletBtn/RedDot")]
        public GameObject WalletRedDot;

        [AutoUIInject("Top/Activity/RecRedBtn/RemainNum/Text")]
        public LinkImageText FreeRecRedText;

        [AutoUIInject("Top/Activity/RedPackBtn/Text")]
        public LinkImageText VideoRecRedText;

        [AutoUIInject("Top/Activity/LingHuaBtn")]
        public EventTriggerListener LingHuaBtn;

        [AutoUIInject("RedPack")]
        public Transform RedPack;

        [AutoUIInject("Top/ShopBtn/ShopBtnIcon")]
        public EventTriggerListener ShopBtn;

        [AutoUIInject("Top/ExpProBar/ExpBarValue")]
        public Image ExpBarValue;

        [AutoUIInject("Top/ExpProBar")]
        public Transform ExpProBar;

        [AutoUIInject("Top/ExpProBar/LastLevel/LastLevelText")]
        public Text LastLevel;

        [AutoUIInject("Top/ExpProBar/NextLevel/NextLevelText")]
        public Text NextLevel;

        [AutoUIInject("Top/MoneyNum/Cash/RedDot")]
        public GameObject CashRedDot;

        [AutoUIInject("Top/Activity/RecRedBtn/RedDot")]
        public GameObject FreeRedDot;

        [AutoUIInject("Top/Activity/RedPackBtn/RedDot")]
        public GameObject VideoRedDot;

        [AutoUIInject("Top/Activity/LingHuaBtn/RedDot")]
        public GameObject LingHuaRedDot;

        /// <summary>
        /// Starts false, so the first SettingEvent opens the panel; only SettingEvent changes it.
        /// </summary>
        private bool isOpenSetting = false;
        /// <summary>
        /// Seconds since the last AddOnlineTime call, kept on the view while the 15-second timer
        /// lives on Model.
        /// </summary>
        private float curOnlineTime = 0f;
        
        private bool isFocus = true;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            ContextEntranceUtils.CanShellDestory = true;

            SetFreeRecNum();

            RefreshMusicState();

            AllSDKManager.InitSDK();

            // The avatar loads as a coroutine, so the remaining steps run before the picture
            // arrives.
            StartCoroutine(LoadHeadIcon());
            
            SetRedPacketMoney(Model.playerInfo.longData.redPackCoin);

            RefreshSignRedDot();
            RefreshWalletRedDot();
            RefreshTiXianRedDot();

            // Both sides are cast to float so the ratio is not cut to 0 by integer division: 30
            // experience of 120 gives 0.25, a quarter-filled bar.
            float expValue = (float)Model.GetCurExp() / (float)global::Model.instance.curLevelMaxExp;
            Mathf.Clamp(expValue, 0f, 1f);
            UpdateExpValue(expValue);
            UpdateLevelShow(Model.GetLevel());

            GameObjectHelper.SetActiveSilent(LingHuaBtn.gameObject, AppInfoConfig.GetIsShowLingHua());
            
            // The sign window opens on its own only when the stored first-login state is already 1
            // and the sign red dot is on; SetFirstLoginState(1) is called right after, whether or
            // not the window opened.
            if (Model.GetFirstLoginState() == 1 && Model.GetSignRedDotState())
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.SevenDaySign
                });
            }
            Model.SetFirstLoginState(1);
            
            LoadBanner();
            
            Bigger();
            
            // Dispatched near the end, after the widgets above are filled; isCanStartFire is set
            // last.
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshMainViewMissionSignal.Dispatch();

            Singleton<TowerModel>.Instance.isCanStartFire = true;
        }

        /// <summary>
        /// Restores both red-packet counts from saved client data when there is any, then shows
        /// whatever counts Model holds and sets both red dots.
        /// </summary>
        private void SetFreeRecNum()
        {
            if (Model.playerInfo.data.clientData != null)
            {
                // When LastRecFreeRedTime is not today the free count resets to 5; otherwise the
                // saved FreeRedCoinNum is kept. The video count is restored either way.
                if (!ManagerMediator.SystemTimeManager.IsToday(Model.playerInfo.data.clientData.LastRecFreeRedTime))
                {
                    Model.SetFreeRecRedNum(5);
                }
                else
                {
                    Model.SetFreeRecRedNum(Model.playerInfo.data.clientData.FreeRedCoinNum);
                }
                Model.SetVideoRecRedNum(Model.playerInfo.data.clientData.VideoRedCoinNum);
            }
            RefreshVideoRecRedNum(Model.GetVideoRecRedNum());
            RefreshFreeRecRedNum(Model.GetFreeRecRedNum());
            RefreshFreeRedDot();
            RefreshVideoRedDot();
        }
        
        /// <summary>
        /// Bigger and Smaller start each other on completion, so the cash icon pulses between scale
        /// 1 and 1.1, one second per full cycle.
        /// </summary>
        private void Bigger()
        {
            CashAni.DOScale(new Vector3(1.1f, 1.1f, 1), 0.5f).OnComplete(() =>
            {
                Smaller();
            });
        }
        
        private void Smaller()
        {
            CashAni.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
            {
                Bigger();
            });
        }

        /// <summary>
        /// Only starts the background music; when music is off nothing is stopped here.
        /// </summary>
        public void RefreshMusicState()
        {
            if (ManagerMediator.GameRecord.System.IsMusicOn)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Bgm);
            }
        }

        public void SetRedPacketMoney(long moneyNum)
        {
            MoneyNum.text = moneyNum.ToString();
        }

        /// <summary>
        /// Unity calls this when the application gains or loses focus.
        /// </summary>
        private void OnApplicationFocus(bool focus)
        {
            isFocus = focus;
        }

        /// <summary>
        /// Both timers grow by the frame time, so they count real seconds whatever the frame rate.
        /// </summary>
        private void Update()
        {

            Model.curTime += Time.deltaTime;

            curOnlineTime += Time.deltaTime;

            // The timer resets to 0 rather than subtracting 15, so any overshoot such as 15.02 is
            // dropped. Base info is saved every cycle, whether or not a red packet is given.
            if (Model.curTime >= 15)
            {
                Model.curTime = 0;
                //播放视频获取红包
                if (Model.isShowRedCoinView)
                {
                    // Adds one video red packet and opens the reward window with a random amount;
                    // Random.Range with ints excludes the upper bound, so the index runs 0 to
                    // Count - 1 and the list must not be empty.
                    Model.AddVideoRecRedNum(1);
                    RefreshVideoRecRedNum(Model.GetVideoRecRedNum());
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                    {
                        UIName = UIDefine.Name.GetRedCoin,ShowParams = new object[] {Model.videoRecRedMoneyList[Random.Range(0, Model.videoRecRedMoneyList.Count)],3}
                    });
                }
                Model.SaveBaseInfo();
            }

            // curOnlineTime resets only while the work countdown runs; while it is off the timer
            // keeps growing, so the first frame after it turns on adds online time at once.
            if (curOnlineTime >= 1 && Model.isWorkTimeCountDown)
            {
                curOnlineTime = 0;

                //正在上班 增加工作时长
                Model.AddOnlineTime();
            }
        }   
        
        //获取玩家头像
        IEnumerator LoadHeadIcon()
        {
            // Downloads the avatar texture from the model's URL; on a network or HTTP error the
            // head icon keeps its current sprite.
            UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequestTexture.GetTexture(Model.GetAvater());
            yield return www.SendWebRequest();
            if (!www.isNetworkError && !www.isHttpError)
            {
                Texture2D tempTexture = new Texture2D(132, 132);
                // The sprite takes the 132 by 132 pixel area from the texture's lower-left corner,
                // with a centred pivot.
                HeadIcon.sprite = Sprite.Create(UnityEngine.Networking.DownloadHandlerTexture.GetContent(www), new Rect(0, 0, 132, 132), new Vector2(0.5f, 0.5f));
            }
        }
        
        public void RedPacketInit()
        {
            RedPacketButtonView.Init();
        }

        public void RefreshSignRedDot()
        {
            GameObjectHelper.SetActiveSilent(SignRedDot, Model.GetSignRedDotState());
        }
        
        public void RefreshWalletRedDot()
        {
            GameObjectHelper.SetActiveSilent(WalletRedDot, Model.GetWalletRedDotState());
        }
        
        public void RefreshTiXianRedDot()
        {
            GameObjectHelper.SetActiveSilent(CashRedDot, Model.GetTiXianRedDotState());
        }

        /// <summary>
        /// The free and video red dots are on exactly when their counts are above zero.
        /// </summary>
        public void RefreshFreeRedDot()
        {
            GameObjectHelper.SetActiveSilent(FreeRedDot,Model.GetFreeRecRedNum() > 0);
        }
        public void RefreshVideoRedDot()
        {
            GameObjectHelper.SetActiveSilent(VideoRedDot,Model.GetVideoRecRedNum() > 0);
        }

        public void RefreshRedPacket(RedPacketButtonParameter parameter)
        {
            
            RedPacketButtonView.Refresh(parameter); 
        }

        public void RefreshFreeRecRedNum(int _num)
        {
            // Writes the remaining free count into the label's fixed text.
            FreeRecRedText.text = string.Format("剩余{0}次",_num);
        }
        
        public void RefreshVideoRecRedNum(int _num)
        {
            // A count of 3 shows as x3.
            VideoRecRedText.text = string.Format("x{0}",_num);
        }

        public void OpenCashEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // The legal money message is sent before the cash window opens.
            MessageManager.Instance.SendLegalMoney();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.TiXian
            });
        }

        /// <summary>
        /// Toggles the settings panel and its button sprite, then redraws all three setting icons
        /// from the stored values on every click, open or close.
        /// </summary>
        public void SettingEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (!isOpenSetting)
            {
                GameObjectHelper.SetActiveSilent(Setting, true);
                RSpriteLoader.SetSprite(SettingImage, SpriteId.Image_GuanKa_SheZhi2);
                isOpenSetting = true;
            }
            else
            {
                GameObjectHelper.SetActiveSilent(Setting, false);
                RSpriteLoader.SetSprite(SettingImage, SpriteId.Image_GuanKa_SheZhi1);
                isOpenSetting = false;
            }
            RSpriteLoader.SetSprite(MusicImage, (ManagerMediator.GameRecord.System.IsMusicOn) ? SpriteId.Image_GuanKa_Yinyue1 : SpriteId.Image_GuanKa_Yinyue2);
            RSpriteLoader.SetSprite(EffectImage, (ManagerMediator.GameRecord.System.IsSoundEffectOn) ? SpriteId.Image_GuanKa_Yinxiao1 : SpriteId.Image_GuanKa_Yinxiao2);
            RSpriteLoader.SetSprite(ShakeImage, (Model.GetIsShake() == 1) ? SpriteId.Image_GuanKa_Zhendong1 : SpriteId.Image_GuanKa_Zhendong2);
        }

        public void ShowMoreGoldView()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.MoreGold
            });
        }

        public void ShowActivityTip(ActivityTipInfo tipInfo)
        {
            ActivityTip.Reset(tipInfo);
        }

        public void SignBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.SevenDaySign
            });
        }

        public void FreeRecRedBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // With no free claims left a prompt is shown instead; the count is not changed here.
            if (Model.GetFreeRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今天次数已用完");
                return;
            }
            // The second show parameter is 2 here, where the video red-packet paths pass 3.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetRedCoin,ShowParams = new object[] {Model.freeRecRedMoneyList[Random.Range(0, Model.freeRecRedMoneyList.Count)],2}
            });
        }
        
        public void WalletBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.Wallet
            });
        }

        public void VideoRedPackBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Same check for video red packets; the amount comes from the video list.
            if (Model.GetVideoRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("没有红包可领取");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.GetRedCoin,ShowParams = new object[] {Model.videoRecRedMoneyList[Random.Range(0, Model.videoRecRedMoneyList.Count)],3}
            });
        }

        /// <summary>
        /// Flips the music flag and saves it before redrawing the icon and starting or stopping the
        /// background music to match.
        /// </summary>
        public void MusicBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ManagerMediator.GameRecord.System.IsMusicOn = !ManagerMediator.GameRecord.System.IsMusicOn;
            ManagerMediator.GameRecord.SaveSystem();
            RSpriteLoader.SetSprite(MusicImage, (ManagerMediator.GameRecord.System.IsMusicOn) ? SpriteId.Image_GuanKa_Yinyue1 : SpriteId.Image_GuanKa_Yinyue2);
            if(ManagerMediator.GameRecord.System.IsMusicOn)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Bgm);
            }
            else
            {
                ManagerMediator.AudioManager.StopAudio(AudioId.Bgm);
            }
        }

        public void EffectBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Only the flag, its save and the icon change; no sound is stopped here.
            ManagerMediator.GameRecord.System.IsSoundEffectOn = !ManagerMediator.GameRecord.System.IsSoundEffectOn;
            ManagerMediator.GameRecord.SaveSystem();
            RSpriteLoader.SetSprite(EffectImage, (ManagerMediator.GameRecord.System.IsSoundEffectOn) ? SpriteId.Image_GuanKa_Yinxiao1 : SpriteId.Image_GuanKa_Yinxiao2);
        }

        public void ShakeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Shake is stored as an int: 1 means on, and any other value counts as off and becomes
            // 1 on the next click.
            if (Model.GetIsShake() == 1)
            {
                Model.SetIsShake(0);
            }
            else
            {
                Model.SetIsShake(1);
            }
            RSpriteLoader.SetSprite(ShakeImage, (Model.GetIsShake() == 1) ? SpriteId.Image_GuanKa_Zhendong1 : SpriteId.Image_GuanKa_Zhendong2);
        }

        public void LingHuaBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Opens with the player id, then reports mainview as the source.
            AllSDKManager.OpenIBX(Model.GetPlayerID());
            AllSDKManager.OpenTaskWallReport("mainview");
        }
        
        public void ShopBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            SignalManager.ViewSignalManager.OnClickShopBtnSignal.Dispatch();
            // Clearing this stops the 15-second timer in Update from awarding and showing video
            // red packets until it is set again.
            Model.isShowRedCoinView = false;
        }

        private void LoadBanner()
        {
            // The banner is skipped when IsNextVersion is true.
            if(AppInfoConfig.IsNextVersion())return;
            IdiomSDKManager.loadBannerAd(); 
        }

        /// <summary>
        /// Expects a ratio between 0 and 1, as InitAfterShow computes it.
        /// </summary>
        public void UpdateExpValue(float value)
        {
            Mathf.Clamp(value, 0, 1);
            ExpBarValue.fillAmount = value;
        }

        public void UpdateLevelShow(int curLevel)
        {
            // Level 5 shows 5 as the last level and 6 as the next.
            LastLevel.text = (curLevel).ToString();
            NextLevel.text = (curLevel + 1).ToString();
        }
    }
}
