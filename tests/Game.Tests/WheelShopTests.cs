/*
 * Tests the menu's prize wheel and the new shop by clicking through them. Rewards are measured as
 * the change in fuse balls, bombs and coins read from Model. Spin finds the won item by matching
 * that change against the six wheel definitions, then checks the plate's angle points at it. The
 * shop test reads draw results from PlayerPrefs keys, then checks the slots' lock marks and the
 * background sprites.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;
    using static Game.Tests.PopupTests;

    // The prize wheel and the new shop, clicked from the menu.
    public class WheelShopTests
    {
        const string Wheel = CanvasUI + "TurnUI/Center/", Shop = CanvasUI + "NewShopUI/Bg/", Skins = Shop + "center/itemSelect/Slot";

        // Fuse balls, bombs and coins (reward types 1, 2, 3).
        static int[] Stock() { return new[] { Model.GetPropBall_Fuse(), Model.GetPropBall_Bomb(), Model.GetCoin() }; }

        // One spin: the wheel stops on a table item, whose reward comes when its fly effect lands.
        static void Spin(string button)
        {
            int[] before = Stock();
            Click(Wheel + button);
            // For 4.1 seconds nothing is paid yet. The reward arrives within the next 2 seconds,
            // when the fly effect lands.
            Booted.Do("wait 4.1");
            Assert.Equal(before, Stock());
            Booted.Do("wait 2");
            // gain holds the change per reward type, index 0 to 2 for types 1 to 3.
            int[] gain = Stock().Zip(before, (a, b) => a - b).ToArray();
            // Exactly one of the definitions with ids 1 to 6 must match. Its type's gain equals
            // its Number, and the total gain equals it too, so no other stock moved. For example,
            // gain {0,0,50} matches a type-3 item worth 50.
            TurnTableDef won = Enumerable.Range(1, 6).Select(GameDefManager.INSTANCE.GetTurnItemValueById)
                .Single(d => gain[d.Type - 1] == d.Number && gain.Sum() == d.Number);
            // Slices are 60° apart: id 1 ends at 0°, id 2 at 300°, id 4 at 180°. Both sides are
            // taken mod 360 so 360 and 0 compare equal.
            Assert.Equal((360 - (won.Id - 1) * 60) % 360, Mathf.RoundToInt(Find(Wheel + "TurnPlate").transform.localEulerAngles.z) % 360);
        }

        [Fact]
        public void WheelGivesOneFreeSpinADayThenAdSpinsUpToTheDailyLimit()
        {
            Booted.Start();
            // A last free time of 0 and no spins used make the free spin available.
            Model.SetTurnLastFreeTurnTime(0);
            Model.SetTurnYetTimes(0);
            Click(CanvasUI + "Menu/ScreenAdaption_Menu_DownRight/TurnBtn");
            // The ad button stays hidden while the free spin is offered.
            Assert.False(Find(Wheel + "AdBtn").activeSelf);
            Spin("FreeBtn");
            Assert.False(Find(Wheel + "FreeBtn").activeSelf);
            Spin("AdBtn");
            Assert.Equal("8", Text(Wheel + "TimesText"));

            // Ten used spins is treated as the daily limit. The wheel is reopened so it reads the
            // new count.
            Model.SetTurnYetTimes(10);
            Click(CanvasUI + "TurnUI/CloseBtn");
            Click(CanvasUI + "Menu/ScreenAdaption_Menu_DownRight/TurnBtn");
            int[] before = Stock();
            // At the limit, the ad button pays nothing even after 7 seconds.
            Click(Wheel + "AdBtn");
            Booted.Do("wait 7");
            Assert.Equal(before, Stock());
            Click(CanvasUI + "TurnUI/CloseBtn");
            Assert.False(Find(CanvasUI + "TurnUI").activeSelf);
        }

        [Fact]
        public void WheelGiftBoxOpensAfterFiveSpinsAndGivesItsRewardOnce()
        {
            Booted.Start();
            Model.SetTurnLastFreeTurnTime(0);
            // Four of five gift-box spins are recorded, so one spin fills the box.
            Model.SetTurnGiftBoxYetTimes(4);
            Click(CanvasUI + "Menu/ScreenAdaption_Menu_DownRight/TurnBtn");
            Spin("FreeBtn");
            Assert.Equal("5/5", Text(Wheel + "GiftBox/Text"));
            // Read after the spin, so only the box's Turn_GiftBoxNum is expected on top.
            int coins = Model.GetCoin() + GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxNum;
            // A second click must not pay again, so coins stay at the one-payment total.
            for (int i = 0; i < 2; i++)
            {
                Click(Wheel + "GiftBox");
                Booted.Do("wait 2");
                Assert.Equal(coins, Model.GetCoin());
            }
            // Opening the box resets its counter, and the top bar shows the new coin total.
            Assert.Equal("0/5", Text(Wheel + "GiftBox/Text"));
            Assert.Equal(coins.ToString(), Text(CanvasUI + "TopUI/ScreenAdaption_TopUI_RightUp/CoinCon/CoinConText"));
            Click(CanvasUI + "TurnUI/CloseBtn");
        }

        [Fact]
        public void ShopDrawUnlocksARandomLockedSkinAndOwnedItemsApplyWhenSelected()
        {
            Booted.Start();
            Click(CanvasUI + "Menu/ScreenAdaption_Menu_LeftUp/ShopBtn");
            // With slot 4 hidden and slots 2 and 3 locked, a draw can only unlock skin 2002 or
            // 2003.
            Assert.False(Find(Skins + "4").activeSelf);
            Assert.True(Find(Skins + "2/Item/Button/lock").activeSelf && Find(Skins + "3/Item/Button/lock").activeSelf);

            Click(Shop + "bottom/choujang");
            // The draw runs through a video, so the type-2 draw count is polled for up to 20
            // seconds.
            Assert.True(Booted.Until(() => PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType2") == 1, 20f));
            int drawn = PlayerPrefs.GetInt("NewShopUIView_Item_totalSelect_Type2");
            Assert.Contains(drawn, new[] { 2002, 2003 });
            Assert.True(PlayerPrefs.HasKey("NewShopUIView_Item_AlreadyGet_" + drawn));
            // Slot numbers are skin ids minus 2000, so 2003 unlocks Slot3.
            Assert.False(Find(Skins + (drawn - 2000) + "/Item/Button/lock").activeSelf);
            // The screen shows the drawn skin's images.
            Assert.Contains("LeftBgImage [NewSkin/skin/" + drawn + "/leftBg]\n", Booted.Do("show ContextView/CanvasBg/BgImage"));
            Image left = Find("ContextView/CanvasBg/BgImage/LeftBgImage").GetComponent<Image>();

            // Picking the owned skin 2001 selects it and swaps the left background to its sprite.
            Click(Skins + "1/Item/Button");
            Assert.Equal(2001, PlayerPrefs.GetInt("NewShopUIView_Item_totalSelect_Type2"));
            Assert.Same(Resources.Load("NewSkin/skin/2001/leftBg", typeof(Sprite)), left.sprite);
            // The stamp tab hides the skin list; its own list is itemSelect3.
            Click(Shop + "title/typeSelect/stamp");
            Assert.False(Find(Shop + "center/itemSelect").activeSelf);
            Click(Shop + "center/itemSelect3/Slot1/Item/Button");
            Assert.Equal("NewSkin/stamp/3001", Find("ContextView/CanvasBg/BgImage/grain").GetComponent<Image>().sprite.name);
            // A stamp draw counts under its own type when the skin tab is picked while it runs.
            int videos = Videos;
            Click(Shop + "bottom/choujang");
            Assert.True(Booted.Until(() => Videos > videos, 20f));
            Click(Shop + "title/typeSelect/skin");
            Assert.True(Booted.Until(() => PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType3") > 0, 20f));
            // Each type's draw count ends at 1, so the stamp draw did not add to the skin count.
            Assert.Equal(new[] { 1, 1 }, new[] { 2, 3 }.Select(t => PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType" + t)));
            Click(Shop + "title/exit");
            Assert.False(Find(CanvasUI + "NewShopUI").activeSelf);
        }
    }
}
