/*
 * Receives red-packet SDK callbacks. When init succeeds, it asks the main red-packet UI to refresh
 * its button without playing the animation. When a packet is opened, both the click time and the
 * get time are stamped with server time. The first packet is granted without an ad, and that flag
 * is saved first. Later packets need a normal video ad tagged with the open type. A successful ad
 * hands off to the model, and a failed one only logs a warning.
 */
using com.bribevex.SDK.RedPacket;
using UnityEngine;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Common;
using com.bribevex.Activity;
using com.bribevex.Context.Game.Activity;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.RedPacket
{
	public class RedPacketListenerCustom : RedPacketListener
	{
		public void onInitSuccess()
		{
			Singleton<RedPacketSignalManager>.Instance.ViewSignalManager.RedPacketMainUIRefreshSignal.Dispatch(
				new RedPacketButtonParameter
				{
					IsCanPlayRedPacketAnimation = false,
					IsRefreshButton = true
				}
			);
		}

		public void onOpen()
		{
			Singleton<RedPacketModel>.Instance.LastClickRedOpenTime = Singleton<RedPacketModel>.Instance.LastGetRedPacketTime = ManagerMediator.SystemTimeManager.ServerTime;
			if (!Singleton<RedPacketModel>.Instance.FirstRedPacketIsGet)
			{
				Singleton<RedPacketModel>.Instance.FirstRedPacketIsGet = true;
				Singleton<RedPacketModel>.Instance.SaveData();
				showVideoSuccess();
				return;
			}
			Singleton<TowerModel>.Instance.ShowVideNormal(showVideoSuccess, showVideoFail, "openRedPacket_" + Singleton<ActivityModel>.Instance.OpenRedPacketType, VideoType.NORMAL);
		}

		void showVideoSuccess()
		{
			Singleton<RedPacketModel>.Instance.OpenRedPacketShowVideoSuccess();
		}

		void showVideoFail()
		{
			LogManager.LogWarning("showVideoFail");
		}
	}
}
