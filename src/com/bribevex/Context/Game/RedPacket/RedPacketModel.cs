using com.bribevex.Common;
using UnityEngine;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.Audio;
using System;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using com.bribevex.Activity;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.RedPacket
{
    [Serializable]
    public class CashRecord
    {
        public string cashID;
        public string cashDate;
        public int cashNum;
        public bool isShenHe;

    }


	public class RedPacketModel : Singleton<RedPacketModel>, IModelSingleton
	{
		#region Model生命周期

		public bool IsInitSuccess; //是否是初始化状态，为false的话，调用开启红包没有任何作用
		public int CanGetCashLimit = 30;

		public void Init()
		{
			LoadData();
			AudioManager am = ManagerMediator.AudioManager;
			am.SetMute(AudioManager.AudioSetType.Short, true);
			am.PlayAudio(AudioId.Button);
			am.PlayAudio(AudioId.Close);
			am.SetMute(AudioManager.AudioSetType.Short, false);
		}

		public void Clear()
		{
		}

		public void OnLoadData()
		{
		}

		public void OnHumanLoginBefore()
		{
		}

		public void OnHumanLogin()
		{
		}

		public void OnHumanLoginAfter()
		{
		}

		public void AfterEnterHallScene()
		{
		}

		public void Tick(float deltaTimeInSecond)
		{
		}

		#endregion Model生命周期

		#region 基本属性

		private bool _isInit;

		public void LoadData()
		{
			var role = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role;
			FirstRedPacketIsGet = role.FirstRedPacketIsGet;
		}

		public void SaveData()
		{
			UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.FirstRedPacketIsGet = FirstRedPacketIsGet;
		}

        #endregion 基本属性

        #region 红包属性
        //外面通过设置监听事件
         public RedPacketListener RedPacketListener;

		//上一次成功领取红包的时间
		public long LastGetRedPacketTime;


		//第一次红包是否进行了领取
		public bool FirstRedPacketIsGet;
		public bool IsHaveRedCash;//玩家身上是否还有钱

		//记录上一次打开红包大约的时间，在这个时间内请求序章领取的金额
		public long LastClickRedOpenTime;
		public bool IsHaveDrawRecord;

		//最后的状态信息
		public CashRecord LastCashRecord;

		//打开log开关
		public bool isOpenLog;

		private long _curRedTriggerTime;

        //后面添加 最后一次广告的时间
        private long _lastCashADTime;

        #region 用户的一些信息
        //距离下次领取红包的时间，这里是后台网络请求有没有几率领取红包，并不是客户端判断是否可以领了
        public float CurRedPacketInterval; //下次红包倒计时
        private float _waitOpenTriggerInterval = 30f; //等待看广告领取红包时间

        private float _successRedPacketInterval;
		private float _failedRedPacketInterval;

		//玩家身上的余额，记录后，下一次打开游戏余额不归零
		public float PlayerMoney;
		public float serverPlayerMoney;

		public bool IsHaveSub;
		//插屏计数，是否播放广告
		public int CloseRedPacketNums;

		public Action CloseRedEnvelopeAction;
		public Action CloseHaveOpenAction;
		public Action WaitOpenAction;
		public Action OpenAction;
		#endregion

		#endregion 红包属性

		#region 红包服务器交互

		public void MessageInit()
		{
			bool isNextVersion = ConfigManager.AppInfoConfig.IsNextVersion(); //渠道不弹红包
				                
			if (!isNextVersion)
			{
				if (MessageManager.Instance == null)
				{
					return;
				}

				CanGetCashLimit = IdiomSDKManager.GetRedValue();
 
				//传值到messageHandle中可以调试，领取日志
				MessageManager.Instance.SetIsOpenLog(NativeCodeGlobalInterface.IsDebug());
				MessageManager.Instance.SetFakerPackName(IdiomSDKManager.GetRedPackageName());
				MessageManager.Instance.Init(new RedPacketListenerCustom(), ConfigManager.AppInfoConfig.GetAppRedTime(), 10f);
			}
		}

		public void Init(RedPacketListener listener = null, float successRedPacketInterval = 50f, float failedRedPacketInterval = 30f)
		{
			if (_isInit)
			{
				return;
			}

			_isInit = true;

			_successRedPacketInterval = successRedPacketInterval;
			_failedRedPacketInterval = failedRedPacketInterval;
			RedPacketListener = listener;

			RedPacketHandleMessage.SendGetRedPackInfoMsg();
		}
		//初始时请求看有没有领取次数，如果有就不用再请求，有因为一直增加新的功能使这个方法从之前用了很多次，变成用一次了，之前是每次请求打开红包倒计时之类的时候都会调用
		//时间间隔之内不在请求

		public void CheckRedPacket()
		{
			if (!_isInit)
			{
				return;
			}

			if (isOpenLog)
			{
				Debug.Log("CheckRedEnvelope");
			}

			if (IsHaveRedCash)
			{
				Debug.Log("isHaveRedCash");
				if ((ManagerMediator.SystemTimeManager.ServerTime - _curRedTriggerTime) > _waitOpenTriggerInterval * 1000)
				{
					GetADHandler();
					_curRedTriggerTime = ManagerMediator.SystemTimeManager.ServerTime;
				}
			}
			else
			{
                Debug.Log("is not HaveRedCash");
                _curRedTriggerTime = _lastCashADTime = ManagerMediator.SystemTimeManager.ServerTime;
				
				RedPacketHandleMessage.SendRedPackRandMsg();
            }
		}


        /// <summary>
        /// 通过30s倒数计时器，时间到了以后看的广告
        /// </summary>
        /// <param name="isClick">点击就是通过红包的点击发送广告</param>
        public void GetADHandler(bool isClick = false)//红包广告
        {
            ShowWaitOpen(isClick);

        }

		public void RefreshState(bool isRefreshButton = true, bool isCanPlayRedPacketAnimation = true)
		{
			if (!_isInit)
			{
				return;
			}

			Singleton<RedPacketSignalManager>.Instance.ViewSignalManager.RedPacketMainUIRefreshSignal
				.Dispatch(new RedPacketButtonParameter()
				{
					IsCanPlayRedPacketAnimation = isCanPlayRedPacketAnimation,
					IsRefreshButton = true
				});
		}

		public void ShowWaitOpen(bool isClick = false)
		{
			if (isClick)
			{
				OpenRedPacketUIView(OpenRedPacketPanelType.WaitOpenPanel);
				Singleton<TowerModel>.Instance.CleanNative();
			}

			RefreshState(false, !isClick);
		}

        /// <summary>
        /// 设置玩家有多少钱
        /// </summary>
        /// <param name="_num"></param>
		public void SetPlayerMoney(float _num)
		{
			string userId = PlayerPrefs.GetString("PlayerId", "");

#if UNITY_ANDROID
			if (_num < 0)
			{
				PlayerMoney = PlayerPrefs.GetFloat(MessageManager.Instance.PlayerId + "PlayerMoney", 0);
			}
			else
			{
				PlayerMoney = _num;
				PlayerPrefs.SetFloat(MessageManager.Instance.PlayerId + "PlayerMoney", _num);
            }
#endif
            //大于等于配置的值就有红点
			if (PlayerMoney * 100 >= ManagerMediator.ConfigManager.GameConstantsConfig.ACT_RED_PACKET_CASH_MONEY_MAX)
			{
				Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshRedDotSignal.Dispatch(typeof(VideoRedPacket));
				Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshRedDotSignal.Dispatch(typeof(LevelRedPacket));
			}
		}


		public void HandleRedPackInfoMsg(GCRedPackInfo gcRedPackInfo) //初始化成功
		{
			IsInitSuccess = true;

			IsHaveRedCash = gcRedPackInfo.redPackExist;
			CurRedPacketInterval = _failedRedPacketInterval;

			SetPlayerMoney((float) gcRedPackInfo.redPackTotal / 100);

			MessageManager.Instance.PlayerId = gcRedPackInfo.id;
			if (MessageManager.Instance.IsOpenLog)
			{
				Debug.Log("用户ID:" + MessageManager.Instance.PlayerId);
			}

			PlayerPrefs.SetString("PlayerId", MessageManager.Instance.PlayerId + "");
			RedPacketHandleMessage.SendRedPackDrawRecordMsg(false);
			RefreshState();
			if (RedPacketListener != null)
			{
				RedPacketListener.onInitSuccess();
			}
        }
		
		public void HandleRedPackRanMsg(GCRedPackRand gcRedPackRand)
		{
			IsHaveRedCash = gcRedPackRand.redPackExist;
			if (gcRedPackRand.redPackExist)
			{
				CurRedPacketInterval = _successRedPacketInterval;
				ShowWaitOpen();
			}
			else
			{
				CurRedPacketInterval = _failedRedPacketInterval;
				NoRedPackCheck();
			}
		}

        public void HandleRedPackGainMsg(GCRedPackGain gcRedPackGain)
		{
            IsHaveRedCash = gcRedPackGain.redPackExist;
			if (Singleton<ActivityModel>.Instance.localActivityData.turntableData.isTurntableRedpacket)
			{
				Singleton<ActivityModel>.Instance.localActivityData.turntableData.redpacketNum = gcRedPackGain.amount;
				Singleton<ActivitySignalManager>.Instance.ViewSignalManager.TurntableRedpacketSignal.Dispatch();
			}
			else
			{

                Singleton<ActivitySignalManager>.Instance.ViewSignalManager.PassLevelRedpacketSignal.Dispatch(
                    (float) gcRedPackGain.amount / 100);

                SetPlayerMoney((float) gcRedPackGain.redPackTotal / 100);
				ShowHaveOpen((float) gcRedPackGain.amount / 100);
			}
		}

		public void HandleRedPackDrawRecordMessage(GCRedPackDrawRecord gcRedPackDrawRecord)
		{
			IsHaveDrawRecord = gcRedPackDrawRecord.recordExist;
			if (gcRedPackDrawRecord.recordExist)
			{
				if (LastCashRecord == null)
				{
					LastCashRecord = new CashRecord();
				}
                LastCashRecord.cashDate = new DateTime(1970, 1, 1, 8, 0, 0).AddMilliseconds(gcRedPackDrawRecord.createTime).ToString();
                LastCashRecord.cashNum = gcRedPackDrawRecord.amount;
				LastCashRecord.cashID = gcRedPackDrawRecord.orderId;
				LastCashRecord.isShenHe = gcRedPackDrawRecord.completed;
				RefreshState();
			}
		} 
		
		public void NoRedPackCheck()
		{
			LogManager.LogWarning("server return no have redpacket, request again");

			Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("NoRedCheckRedPackageByTime");
			Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("NoRedCheckRedPackageByTime",
				10, (int pTime) =>
				{
					if (pTime <= 0)
					{
						CheckRedPacket();
					}
				});
		}

		public void ShowHaveOpen(float moneyNum)
		{
			if (!Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.RedPacketMain))
			{
				OpenRedPacketUIView(OpenRedPacketPanelType.HaveOpenPanel, moneyNum);
			}
			Singleton<RedPacketSignalManager>.Instance.ViewSignalManager.RedPacketOpenHaveOpenPanelSignal
				.Dispatch(moneyNum);
			RefreshState();
		}

		public void OpenRedPacketUIView(OpenRedPacketPanelType type, float num = 0)
		{
			if (type == OpenRedPacketPanelType.WaitOpenPanel && !IsHaveRedCash)//点击的时候，看服务是否充钱，没有钱不发红包，看还有没有机会次数，有机会次数直接调服务，
			                                                                   //有次数说明可以领，没次数就需要看广告，利用这次数是服务给发红包激活，激活看的广告
			                                                                   //没有次数就要看广告，然后自动调用红包次数，然后下架，再开启等待领红包面板
			{
				CheckRedPacket();
			}
			else
			{
				Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
				{
					UIName = UIDefine.Name.RedPacketMain,
					ShowParams = new object[] {type, num},
				});
			}
		}

		public void SetCloseRedPacketNums()
		{
			CloseRedPacketNums++;
			//连续的3局游戏，没有红包领取时候，调用插屏广告，之所以是连续的三局，是因为此时领红包处于不能领取状态
			if (CloseRedPacketNums >= 3)
			{
				CloseRedPacketNums = 0;
				Singleton<TowerModel>.Instance.ShowInterstitialAd(null, null, "show", "closeRed");
			}
		}

		public void OpenRedPacketShowVideoSuccess()
		{
			PhoneChipLocalData localData = Singleton<ActivityModel>.Instance.localActivityData.phoneChipLocalData;
			PhoneChipServerData serverData = Singleton<ActivityModel>.Instance.serverActivityData.phoneChipServerData;
			LogManager.LogWarning("showVideoSuccess");
			localData.openRedPacketCount++;
			localData.lastGetChouJiangTime = ManagerMediator.SystemTimeManager.ServerTime;

			Singleton<ActivityModel>.Instance.SaveData();

			GameConstantsConfig gameConstConfig = ManagerMediator.ConfigManager.GameConstantsConfig;
			localData.haveChouJiangTimes = Math.Min(localData.showVideoCount, gameConstConfig.PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX) +
			                               Math.Min(localData.openRedPacketCount / gameConstConfig.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM,
				                               gameConstConfig.PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX) +
			                               gameConstConfig.PHONE_EVERYDAY_FREE_CHANCE_NUM - serverData.phoneDrawCount;
			Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshPhoneChipIconSignal.Dispatch();

			RedPacketHandleMessage.SendRedPackGainMsg();

			if (Singleton<ActivityModel>.Instance.OpenRedPacketType == OpenRedPacketType.VideoRedPacket)
			{
				Singleton<ActivitySignalManager>.Instance.ViewSignalManager.VideoRedpacketSignal.Dispatch();
			}
			else if (Singleton<ActivityModel>.Instance.OpenRedPacketType == OpenRedPacketType.LevelRedPacket)
			{
				Singleton<ActivitySignalManager>.Instance.ViewSignalManager.LevelRedpacketSignal.Dispatch();
			}

			CloseRedPacketNums = 0;
		}

		#endregion 红包服务器交互
	}
}
