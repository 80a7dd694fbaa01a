using System;
using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.UI;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The red packet (cash reward) from the main screen, with the stand-in red-packet server.
    public class RedPacketTests
    {
        const string Button = "UIRoot/TowerMain/TowerMain/RedPacketButtonElementView/";
        const string Dialog = "UIRoot/RedPacketMain/RedPacketMain/Panel/";
        const string Wallet = "UIRoot/MoneyMain/MoneyMain/Panel/";

        static RedPacketModel Red { get { return Singleton<RedPacketModel>.Instance; } }

        static void CloseDialog(string button)
        {
            Click(Dialog + button);
            Assert.True(Booted.Until(() => !IsOpen(UIDefine.Name.RedPacketMain)));
        }

        // The button shows a waiting packet (found by a rand after the last one); a click opens its dialog.
        static void OpenDialog()
        {
            Booted.Start();
            Assert.True(Booted.Until(() => Red.IsHaveRedCash && Find(Button + "GetAD").activeSelf && !Find(Button + "GetCash").activeSelf, 15f));
            Click(Button + "GetAD/Icon");
            Assert.True(Find(Dialog + "WaitOpenPanel").activeInHierarchy);
        }

        // Clicks open; true once the server's gain came and the dialog shows the amount and the balance.
        static bool OpenPacket()
        {
            float before = Red.PlayerMoney;
            Click(Dialog + "WaitOpenPanel/OpenBtn");
            if (!Booted.Until(() => !Red.IsHaveRedCash, 3f))
            {
                return false;
            }
            Booted.Do("wait 1");
            Assert.Equal(Math.Round(Red.PlayerMoney - before, 2) + "元", Text(Dialog + "OpenedPanel/Text"));
            Assert.Equal("余额：" + Red.PlayerMoney + "元", Text(Dialog + "OpenedPanel/MoneyNum"));
            return true;
        }

        [Fact]
        public void PacketsOpenFirstFreeThenByVideoAndTheButtonShowsTheBalance()
        {
            OpenDialog();
            bool free = !Red.FirstRedPacketIsGet;
            int videos = Videos;
            Assert.True(OpenPacket());
            Assert.Equal(videos + (free ? 0 : 1), Videos);
            CloseDialog("OpenedPanel/CloseBtn");
            Assert.Equal(Red.PlayerMoney + "元", Text(Button + "GetCash/Text"));

            // Within 15 s of the last open a click does nothing.
            OpenDialog();
            Assert.False(OpenPacket());
            Booted.Do("wait 15");
            videos = Videos;
            Assert.True(OpenPacket());
            Assert.Equal(videos + 1, Videos);
            CloseDialog("OpenedPanel/CloseBtn");
        }

        // The next packet, 15 s after the last one was opened.
        static void OpenNextPacket()
        {
            OpenDialog();
            Booted.Do("wait 15");
            Assert.True(OpenPacket());
        }

        [Fact]
        public void DrawUnderTheLimitIsRefusedWithinItIsRecordedAndListed()
        {
            OpenNextPacket();
            Click(Dialog + "OpenedPanel/GetCash");
            Assert.Equal(Red.PlayerMoney + "元", Text(Wallet + "Money"));

            // Under the SDK's limit (30 yuan) the draw is refused with a tip.
            Assert.True(Red.PlayerMoney < Red.CanGetCashLimit);
            Click(Wallet + "TiXian");
            Assert.Equal("余额满30元才可提现", Text(Dialog + "TipPanel/TipPanel/Text"));
            CloseDialog("TipPanel/TipPanel/Confirm");
            Click(Wallet + "Close");

            // More packets, smaller as the balance nears the limit, until it reaches it: the form (checked),
            // the order kept by the server, the record listed.
            OpenNextPacket();
            while (Red.PlayerMoney < Red.CanGetCashLimit)
            {
                CloseDialog("OpenedPanel/CloseBtn");
                OpenNextPacket();
            }
            Click(Dialog + "OpenedPanel/GetCash");
            string form = Dialog + "FillInfoPanel/FillInfoPanel/", record = Dialog + "RecordInfoPanel/RecordInfoPanel/";
            Click(Wallet + "TiXian");
            Find(form + "InputAcount").GetComponent<InputField>().text = "pay@example.com";
            Find(form + "InputName").GetComponent<InputField>().text = "张三";
            Find(form + "InputPhone").GetComponent<InputField>().text = "1380000000";
            Click(form + "SubFillInfo");
            Assert.Equal("请输入11位手机号", Text("UIRoot/Prompt"));
            Find(form + "InputPhone").GetComponent<InputField>().text = "13800000000";
            Click(form + "SubFillInfo");
            Assert.True(Booted.Until(() => Find(Dialog + "SubInfoPanel").activeSelf));
            Assert.Equal("0元", Text(Wallet + "Money"));
            string order = Text(Dialog + "SubInfoPanel/SubInfoPanel/Id");
            Assert.True(Booted.Until(() => Red.LastCashRecord != null && Red.LastCashRecord.cashID == order));
            CloseDialog("SubInfoPanel/SubInfoPanel/Close");

            // The record shows the order and, as its amount, the limit.
            Click(Wallet + "Record");
            Assert.Equal("订单号：" + order, Text(record + "ID"));
            Assert.Equal("金额：30元", Text(record + "Cash"));
            CloseDialog("RecordInfoPanel/RecordInfoPanel/Close");
            Click(Wallet + "Close");
            Assert.False(IsOpen(UIDefine.Name.MoneyMain));
        }
    }
}
