/*
 * Pairs each red-packet request sent to the SDK server with a handler for its reply: info, random
 * draw, gain, withdrawal and withdrawal record. Each Send method builds a CG message, with no
 * fields except in the withdrawal case, and sends it on the SDKServer connection. The
 * HandleRedPackMessage overloads are picked by the reply's type at compile time and pass the reply
 * to RedPacketModel. The withdrawal reply instead sets the balance directly and then notifies
 * listeners.
 */
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.SDK.RedPacket;

namespace com.bribevex.Common
{
    public class RedPacketHandleMessage
    {
        // 发送 GetRedPackInfoMsg 信息
        public static void SendGetRedPackInfoMsg()
        {
            CGRedPackInfo infoMsg = new CGRedPackInfo();
            infoMsg.SendMessage((int)ConnectManager.connectEnum.SDKServer);
        }

        // 服务端 发送红包信息
        public static void HandleRedPackMessage(GCRedPackInfo gcRedPackInfo)
        {
            RedPacketModel.Instance.HandleRedPackInfoMsg(gcRedPackInfo);
        }


        // 发送 发送红包随机信息请求
        public static void SendRedPackRandMsg()
        {
            CGRedPackRand randMsg = new CGRedPackRand();
            randMsg.SendMessage((int)ConnectManager.connectEnum.SDKServer);
        }

        // 服务端 发送红包随机信息
        public static void HandleRedPackMessage(GCRedPackRand gcRedPackRand)
        {
            RedPacketModel.Instance.HandleRedPackRanMsg(gcRedPackRand);
        }

        // 发送 领取红包的请求
        public static void SendRedPackGainMsg()
        {
            CGRedPackGain gainMsg = new CGRedPackGain();
            gainMsg.SendMessage((int)ConnectManager.connectEnum.SDKServer);
        }

        // 服务端 发送判断领取红包的结果
        public static void HandleRedPackMessage(GCRedPackGain gcRedPackGain)
        {
            RedPacketModel.Instance.HandleRedPackGainMsg(gcRedPackGain);
        }

        // 发送 发送提现红包的请求
        public static void SendRedPackDrawMsg(int amount, string alipayAccount, string realName, string mobilePhone)
        {
            // The amount and account details go into the message as given; nothing here checks
            // them before sending.
            CGRedPackDraw drawMsg = new CGRedPackDraw(amount, alipayAccount, realName, mobilePhone);
            drawMsg.SendMessage((int)ConnectManager.connectEnum.SDKServer);
        }
     
        // 服务端 发送提现结果的结果
        public static void HandleRedPackMessage(GCRedPackDraw gcRedPackDraw)
        {
            // redPackTotal is divided by 100f, so a total of 1234 becomes a balance of 12.34.
            // Using a float divisor keeps the fraction that integer division would drop.
            RedPacketModel.Instance.SetPlayerMoney(gcRedPackDraw.redPackTotal / 100f);//设置当前玩家的余额
            // Listeners registered under "redPackDraw" get the reply typed as GCBase. They run
            // after the balance is set, so they already see the new amount.
            MessageManager.Instance.InvokeListener<GCBase>("redPackDraw", gcRedPackDraw);
        }

        
        // 发送 获取提现记录
        public static void SendRedPackDrawRecordMsg(bool isCashView = false)
        {
            CGRedPackDrawRecord drawRecordMsg = new CGRedPackDrawRecord();
            drawRecordMsg.SendMessage((int)ConnectManager.connectEnum.SDKServer);
        }

        // 服务器 返回提现记录
        public static void HandleRedPackMessage(GCRedPackDrawRecord gcRedPackDrawRecord)
        {
            RedPacketModel.Instance.HandleRedPackDrawRecordMessage(gcRedPackDrawRecord);
        }
    }
}
