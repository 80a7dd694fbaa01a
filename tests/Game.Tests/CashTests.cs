using Xunit;
using N = com.bribevex.Context.UI.UIDefine.Name;

namespace Game.Tests
{
    using static Game.Tests.Booted;
    using static Game.Tests.TowerTests;

    // Cash-out of red-pack coins (TiXian) against the stand-in server's balance.
    public class CashTests
    {
        const string Cash = "UIRoot/TiXian/TiXian/Bg/";

        [Fact]
        public void CashOutRefusesMoreThanTheBalancePaysATierWithinItAndRecordsIt()
        {
            StartOnMain();
            // A free red coin first, so the balance covers the first tier (0.3 yuan).
            Click(Act + "RecRedBtn");
            Click(Red + "RecBtn");
            Click(Reward + "RecBtn");
            Click(Main + "MoneyNum");
            Opened(N.TiXian);
            long coins = Coins;
            int paid = Tower.GetTiXianFirstCount();

            // A player with 0.2 yuan is refused before the server is asked.
            Tower.playerInfo.longData.redPackCoin = 2000;
            Assert.Equal("余额不足", PromptOf(Cash + "CashBtn"));
            Tower.playerInfo.longData.redPackCoin = coins;

            Click(Cash + "CashBtn");
            Assert.True(Booted.Until(() => Tower.GetTiXianFirstCount() == paid + 1));
            Assert.Equal("提现成功", Text("UIRoot/Prompt"));
            Assert.Equal((coins - 3000).ToString(), Text(Cash + "TopCon/RedCoin/Num"));
            Assert.Equal((coins - 3000).ToString(), Text(Main + "MoneyNum/Value"));
            Assert.Equal("剩余" + (4 - paid) + "次", Text(Cash + "CenterCon/Cash1/Count/Text"));

            Click(Cash + "TopCon/RedCoin/RecordBtn");
            Opened(N.RedPackRecord);
            const string Row = "UIRoot/RedPackRecord/RedPackRecord/Bg/ScrollRect/Viewport/Content/RecordElement0/";
            Assert.Equal("-3000", Text(Row + "Num"));
            Click("UIRoot/RedPackRecord/RedPackRecord/Bg/CloseBtn");
            Click(Cash + "BottomCon/DesBtn");
            Assert.True(IsOpen(N.TiXianDes));
            Click("UIRoot/TiXianDes/TiXianDes/Bg/CloseBtn");
            Click(Cash + "CloseBtn");

            // Opened again after another red coin, it shows the balance held.
            Click(Act + "RecRedBtn");
            Click(Red + "RecBtn");
            Click(Reward + "RecBtn");
            Assert.NotEqual(coins - 3000, Coins);
            Click(Main + "MoneyNum");
            Opened(N.TiXian);
            Assert.Equal(Coins.ToString(), Text(Cash + "TopCon/RedCoin/Num"));
            Click(Cash + "CloseBtn");
        }
    }
}
