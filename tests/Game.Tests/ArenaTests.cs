/*
 * Checks the arena screens against the server's redArena state, which each Post call reads or
 * changes directly. The home page is opened and then waited on until its tickets, target rows and
 * first name match what redArena_getRedArena returns. An attack goes through PlayRound, which
 * always plays Stone and replays draws, then reads the result ArenaManager kept. The ticket test
 * spends every ticket through the server before reopening the page. The revenge test signs in a
 * second account and uses its token to rob this player until a new defence record appears.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameServerStandIn;
using RedArena;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    using static Game.Tests.Booted;

    // The arena ("world robbery") against the stand-in server's redArena_* state.
    public class ArenaTests
    {
        /// <summary>
        /// Home is the home view's own prefix under the arena view.
        /// </summary>
        const string Arena = "ContextView/CanvasUI/ArenaView/", Home = Arena + "_homeView/";

        /// <summary>
        /// The listed name is a fixed prefix plus the user id in lowercase hex. Example: id 255
        /// gives the prefix followed by "ff".
        /// </summary>
        static string Name(JsonNode user)
        {
            return "用户" + Convert.ToString((long)user["userId"], 16);
        }

        // Opens the home page and waits for the server's arena on it.
        static JsonNode OpenHome()
        {
            Booted.Do("click ContextView/CanvasUI/Menu/ScreenAdaption_Menu_RightUp/ArenaButton");
            // The server's arena at the moment of opening; the UI must come to show the same
            // state.
            JsonNode arena = Post("redArena_getRedArena")["redArena"];
            // All three must match at once, so an old list left from an earlier opening does not
            // pass.
            Assert.True(Booted.Until(() => Text(Home + "_ticketText") == arena["tickets"].ToString()
                && Children(Home + "_targetUserList").Length == arena["targetUsers"].AsArray().Count
                && Text(Children(Home + "_targetUserList")[0], "_usernameText") == Name(arena["targetUsers"][0])));
            return arena;
        }

        static void AttackFirstTarget()
        {
            // The first row's attack button; the list is read fresh on each call.
            Click(Find(Children(Home + "_targetUserList")[0], "_attackButton"));
        }

        // The rock-paper-scissors round of an attack (a draw replays it); the server's result.
        static ArenaMemberInfo PlayRound()
        {
            Assert.True(Booted.Until(() => Find(Arena + "_guessingGameView").activeSelf));
            Booted.Do("click " + Arena + "_guessingGameView/_bottomBar/Stone");
            Booted.Do("wait 1");
            // A draw shows its banner and replays the round, so Stone is played again until the
            // round is decided.
            while (Find(Arena + "_guessingGameView/_battleResult/Draw").activeSelf)
            {
                Booted.Do("wait 1.5");
                Booted.Do("click " + Arena + "_guessingGameView/_bottomBar/Stone");
                Booted.Do("wait 1");
            }
            // The result the game's ArenaManager stored for the attack just played.
            return StrangeIocUtils.GetInstance<ArenaManager>().lastAttackResult;
        }

        [Fact]
        public void HomeShowsTheServersArenaAndRefreshGivesNewTargets()
        {
            JsonNode arena = OpenHome();

            // "F" is fixed-point with the culture's decimal digits. Example: 1.5 gives "1.50"
            // where two digits are used.
            Assert.Equal(((double)arena["targetUsers"][0]["balance"]).ToString("F") + "元", Text(Children(Home + "_targetUserList")[0], "_balanceText"));
            Assert.Equal(arena["defenseRecords"].AsArray().Count, Children(Home + "_defenseRecordList").Length);
            // The tabs: the enemy page hides the refresh button; one click on the target tab shows it again.
            Click(Home + "_tabBar/EnemyTab");
            Assert.False(Find(Home + "_refreshTargetButton").activeSelf);
            Click(Home + "_tabBar/TargetTab");
            Click(Home + "_refreshTargetButton");
            // After the refresh, the server's first target must have a new id, and the list must
            // show its name.
            JsonNode fresh = Post("redArena_getRedArena")["redArena"]["targetUsers"][0];
            Assert.NotEqual(arena["targetUsers"][0]["id"].ToString(), fresh["id"].ToString());
            Assert.True(Booted.Until(() => Text(Children(Home + "_targetUserList")[0], "_usernameText") == Name(fresh)));
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void AttackPlaysRockPaperScissorsToTheServersResultThenShowsTheBattleAndHistory()
        {
            OpenHome();
            AttackFirstTarget();
            ArenaMemberInfo result = PlayRound();
            // then the hands show the server's result
            Assert.Equal(result.source.state == ArenaConsts.MemberStateWin ? "Scissors" : "Paper", Find(Arena + "_guessingGameView/_targetArmImage").GetComponents<Image>()[0].sprite.name);
            Booted.Do("wait 1.5");

            Assert.Equal(result.source.state == ArenaConsts.MemberStateWin, Find(Arena + "_battleResultView/_winGroup").activeSelf);
            Assert.Equal("+" + result.source.bonus.ToString("F") + "元", Text(Arena + "_battleResultView/_amountText"));
            // The wallet balance as the server now holds it. The game's model must catch up to the
            // same value.
            double balance = (double)Post("redHong_m103001")["wallet"]["balance"];
            Assert.True(Booted.Until(() => StrangeIocUtils.GetInstance<Model>().myEat.wallet.balance == balance));
            Booted.Do("click " + Arena + "_battleResultView/_closeButton");

            // the history lists my attacks with the count of the successful ones
            JsonNode arena = Post("redArena_getRedArena")["redArena"];
            Booted.Do("click " + Home + "_historyButton");
            // The notice shows the server's totalAttacks after a fixed prefix.
            Assert.Equal("抢夺成功总次数:" + arena["totalAttacks"], Text(Arena + "_attackHistoryView/_noticeText"));
            Assert.Equal(arena["attackRecords"].AsArray().Count, Children(Arena + "_attackHistoryView/_attackRecordList").Length);
            Booted.Do("click " + Arena + "_attackHistoryView/_closeButton");
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void NoTicketsGiveANoticeAndAddTicketGivesOneWithItsCooldown()
        {
            // Each pass attacks the server's current first target directly, so the tickets run out
            // without the UI.
            for (int i = (int)OpenHome()["tickets"]; i > 0; i--) // the tickets are used up elsewhere
            {
                Post("redArena_attackTarget", "{\"recordType\":1,\"recordId\":\"" + Post("redArena_getRedArena")["redArena"]["targetUsers"][0]["id"] + "\"}");
            }
            // Reopening makes the page show the emptied ticket count.
            OpenHome();

            AttackFirstTarget();
            // An attack with no tickets left gives a tip instead of starting a round.
            Assert.Contains("抢夺次数已用尽", Tips());
            Booted.Do("click " + Home + "_addTicketButton");
            // One added ticket shows as "1".
            Assert.True(Booted.Until(() => Text(Home + "_ticketText") == "1"));
            Booted.Do("wait 1");
            // the next add waits for the cool-down: the button counts it down (mm:ss)
            Assert.False(Find(Home + "_addTicketButton").GetComponents<Button>()[0].interactable);
            // The timer text must be two digits, a colon and two digits.
            Assert.Matches(@"^\d\d:\d\d$", Text(Home + "_addTicketButton/Timer"));
            Booted.Do("click " + Home + "_closeButton");
        }

        [Fact]
        public void RevengeOnADefenceRecordPlaysTheRoundAgainstTheRobber()
        {
            // this player's envelope opened elsewhere gives it money; another account attacks it until a win takes some
            string gift = (string)Post("redHong_m103002", "{\"redPacketType\":2}")["redPacketToken"];
            Post("redHong_m103003", "{\"redPacketToken\":\"" + gift + "\"}");
            string me = StrangeIocUtils.GetInstance<Model>().UserId;
            // The rival's access token is passed as Post's third argument, so the following calls
            // act as the rival.
            JsonNode rival = Post("account_sign_in_social", "{\"providerId\":\"20\",\"providerUserId\":\"rival\"}");
            string token = (string)rival["accessToken"];
            // The loop ends once this player's defence records grow by one.
            int robbed = Post("redArena_getRedArena")["redArena"]["defenseRecords"].AsArray().Count;
            while (Post("redArena_getRedArena")["redArena"]["defenseRecords"].AsArray().Count == robbed)
            {
                JsonNode arena = Post("redArena_getTargetUsers", "{\"refreshFlag\":1}", token)["redArena"];
                // When the rival has no tickets, it waits out the cool-down and adds one before
                // attacking.
                if ((int)arena["tickets"] == 0) // one more after the add-ticket cool-down
                {
                    Booted.Do("wait 601");
                    Post("redArena_addTicket", "{}", token);
                }
                // First throws unless the rival's refreshed targets include this player.
                string id = (string)arena["targetUsers"].AsArray().First(t => t["userId"].ToString() == me)["id"];
                Post("redArena_attackTarget", "{\"recordType\":1,\"recordId\":\"" + id + "\"}", token);
            }

            // the revenge's ticket, added once the cool-down on the server's clock is over (the add-ticket
            // button's countdown compares with the device clock, which the engine-tied server clock runs ahead of)
            JsonNode mine = Post("redArena_getRedArena")["redArena"];
            if ((int)mine["tickets"] < 3)
            {
                // Waits until the ready time by the server clock, plus 1 s, never less than 0.
                // Example: ready in 12.3 s gives a wait of 14 s.
                Booted.Do("wait " + Math.Max(0, Math.Ceiling((DateTime.Parse((string)mine["addTicketReadyTime"]) - GameServer.Clock()).TotalSeconds) + 1));
                Assert.Equal((int)mine["tickets"] + 1, (int)Post("redArena_addTicket")["redArena"]["tickets"]);
            }

            OpenHome();
            // The new defence record must reach the list before it is used.
            Assert.True(Booted.Until(() => Children(Home + "_defenseRecordList").Length == robbed + 1));
            GameObject record = Children(Home + "_defenseRecordList")[0]; // the newest first
            Assert.Equal(Name(rival), Text(record, "_usernameText"));
            Click(Find(record, "_attackButton"));
            ArenaMemberInfo result = PlayRound();
            Booted.Do("wait 1.5");
            // The revenge is fought against the rival, so the result's source is the rival's id.
            Assert.Equal((long)rival["userId"], result.source.userId);
            Assert.Equal("+" + result.source.bonus.ToString("F") + "元", Text(Arena + "_battleResultView/_amountText"));
            Booted.Do("click " + Arena + "_battleResultView/_closeButton");
            Booted.Do("click " + Home + "_closeButton");
        }
    }
}
