using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacket;
using UnityEngine;

namespace com.bribevex.Activity
{
    /// <summary>
    /// Main-screen red packet got by video: a click opens the packet dialog (or asks the server
    /// for a packet); the red dot shows while the balance can be drawn.
    /// </summary>
    public class VideoRedPacket : ActivityIconBase
    {
        [SerializeField] private GameObject redDot;

        protected virtual OpenRedPacketType PacketType
        {
            get { return OpenRedPacketType.VideoRedPacket; }
        }

        protected override void Initialize()
        {
            // The review build shows no money.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                gameObject.SetActiveSilent(false);
                return;
            }
            base.Initialize();
        }

        public override void OpenViewClick()
        {
            base.OpenViewClick();
            Singleton<ActivityModel>.Instance.OpenRedPacketType = PacketType;
            Singleton<RedPacketModel>.Instance.GetADHandler(true);
        }

        protected override void RefreshUI()
        {
            base.RefreshUI();
            isRedDotShow = Singleton<RedPacketModel>.Instance.PlayerMoney * 100 >= ActivityModel.ACT_RED_PACKET_CASH_MONEY_MAX;
            redDot.SetActiveSilent(isRedDotShow);
        }
    }
}
