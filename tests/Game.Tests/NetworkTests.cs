/*
 * Drives the game's network layer against the local HTTP server behind Scene.Server. Each test
 * calls Booted.Start, sends one of three kinds of request: a MessageManager call, a CG message, or
 * a Ball2k sender resolved from the injection context. It then advances game time with Booted.Do
 * or Booted.Until and checks the TowerModel and UIModel singletons, the on-screen prompt and the
 * raycast blocker. Several tests change process-wide state, namely the static errorHandlerAction,
 * MessageManager's Url, Console.Out and the server itself, and they restore it in finally blocks
 * so later tests start from the same setup.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Http;
using Host;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The game-server messages: the com.bribevex requests (MessageManager -> NetworkManager -> reply
    // handlers) and the Ball2k ones (Ball2kMessageSender -> GameHttpService2 -> Ball2kMessageHandler).
    public class NetworkTests
    {
        /// <summary>
        /// Expression-bodied, so each access reads whatever instance Singleton holds at that moment
        /// rather than one captured before Booted.Start.
        /// </summary>
        static TowerModel Tower => Singleton<TowerModel>.Instance;
        static UIModel Ui => Singleton<UIModel>.Instance;

        /// <summary>
        /// Returns null when the prompt object is missing or inactive, so comparing its result with
        /// a text also checks that the prompt is showing.
        /// </summary>
        static string Prompt()
        {
            var prompt = Commands.Find("UIRoot/Prompt");
            return prompt != null && prompt.activeSelf ? prompt.GetComponent<Text>().text : null;
        }

        /// <summary>
        /// Resolves from the MVCS context attached to ContextView's SignalsRoot; a null name takes
        /// the unnamed binding, and any other value selects a named one such as a dispatcher key.
        /// </summary>
        static T Ball2k<T>(object name = null)
        {
            var context = (MVCSContext)Commands.Find("ContextView").GetComponent<SignalsRoot>().context;
            return name == null ? context.InjectionBinder.GetInstance<T>() : context.InjectionBinder.GetInstance<T>(name);
        }

        [Fact]
        public void RewardedVideoRunsOkAfterTheServersVideoReplyAndFailWhenClosedEarly()
        {
            Booted.Start();
            int videos = Tower.playerInfo.intData.videoCount;
            bool ok = false, fail = false;
            // ok gets the result of the comparison, so it is true only if the reward count had
            // already gone up when the success callback ran.
            Tower.ShowVideNormal(() => ok = Tower.playerInfo.intData.videoCount == videos + 1, () => fail = true, "test");
            // After half a second the reply has not been handled yet, and by one and a half
            // seconds it has, which pins the grant to the server's answer.
            Booted.Do("wait 0.5");
            Assert.False(ok);
            Booted.Do("wait 1");
            Assert.True(ok);
            Assert.False(fail);

            // Closed early: fail runs, nothing is granted and the server is not asked.
            ok = false;
            NativeSdk.FailNextVideo = true;
            Tower.ShowVideNormal(() => ok = true, () => fail = true, "test");
            Booted.Do("wait 1.5");
            Assert.True(fail);
            Assert.False(ok);
            // The count stays one above its starting value, so the failed showing granted nothing.
            Assert.Equal(videos + 1, Tower.playerInfo.intData.videoCount);
        }

        [Fact]
        public void CashOutOverTheServersBalanceShowsTheWrongTextOfItsErrorCode()
        {
            Booted.Start();
            // chargeId 19: the smallest pocket-money tier; this player has no pocket money.
            MessageManager.Instance.SendWeChatCash(19);
            // The blocker is checked straight after the send, before any frame runs, which shows
            // it goes up synchronously and is cleared only by the reply.
            Assert.True(Ui.UIBlockRaycastShow);
            Assert.True(Booted.Until(() => !Ui.UIBlockRaycastShow));

            Assert.Equal(2, MessageManager.Instance.errorCode);
            Assert.Equal("余额不足", Prompt());
        }

        [Fact]
        public void RefusedAndTimedOutRequestsReachTheErrorHandler()
        {
            Booted.Start();
            int errors = 0;
            System.Action count = () => errors++;
            NetworkManager.errorHandlerAction += count;
            int port = Scene.Server.Port;
            string url = MessageManager.Instance.Url;
            // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint below.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            // Set while the server is stopped, so finally restarts it only if the test body has
            // not already done so.
            bool down = false;
            try
            {
                Scene.Server.Stop();
                down = true;
                MessageManager.Instance.SendLegalMoney();
                Booted.Do("wait 0.2");

                // A Ball2k request meets the refused connection in its reply callback, which ends in the error branch.
                TextWriter console = Console.Out;
                var log = new StringWriter();
                // Console output is captured because the Ball2k failure shows up only as a log
                // line; finally restores the writer even if the call throws.
                Console.SetOut(log);
                try
                {
                    Ball2k<Ball2kMessageSender>().CsGetTriangleHistory();
                    Booted.Do("wait 0.2");
                }
                finally
                {
                    Console.SetOut(console);
                }
                Assert.Contains("[HTTP] Response Error.", log.ToString());
                Scene.Server.Start(port);
                down = false;
                // Requires at least one call without fixing how many of the failed requests
                // reached the handler.
                Assert.True(errors >= 1);
                Assert.Equal("网络连接失败!", Prompt());
                Assert.False(Ui.UIBlockRaycastShow);

                // A server that takes the connection and never answers: the request's time-out ends it.
                int refused = errors;
                // The listener is started but never accepts, so the connection is queued by the OS
                // and the request gets no answer.
                silent.Start();
                MessageManager.Instance.Url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
                new CGPlayerLogin().SendMessage(1000);
                // The Url is put back right after the send, so the test relies on the address
                // being read when the request is sent.
                MessageManager.Instance.Url = url;
                Booted.Do("wait 0.2");
                // Exactly one more error is expected, from the unanswered request.
                Assert.Equal(refused + 1, errors);
            }
            finally
            {
                // The handler is static, so the counter is removed here to keep it from outliving
                // this test.
                NetworkManager.errorHandlerAction -= count;
                MessageManager.Instance.Url = url;
                silent.Stop();
                if (down)
                {
                    Scene.Server.Start(port);
                }
            }
        }

        [Fact]
        public void Ball2kSwitchReplyWithoutAValueKeepsTheReportAndFlyRedSwitches()
        {
            Booted.Start();
            GameSignalManager switches = GameSignalManager.getInstance();
            int report = switches.RedGiftReportNumber, flyRed = switches.IsOpenFlyRed;
            // Dispatching on the named reply dispatcher skips the HTTP round trip and feeds the
            // handler messages whose value is left unset.
            IEventDispatcher replies = Ball2k<IEventDispatcher>(Ball2kContextKeys.MESSAGE_DISPATCHER);
            replies.Dispatch(MessageTypeEum.system_getGameOptionValue, new ScSystem_VersionController { optionId = switches.RedGiftReportNumber_ID });
            replies.Dispatch(MessageTypeEum.system_getGameOptionValue, new ScSystem_VersionController { optionId = switches.IsOpenFlyRed_ID });
            Assert.Equal(report, switches.RedGiftReportNumber);
            Assert.Equal(flyRed, switches.IsOpenFlyRed);
        }

        [Fact]
        public void Ball2kWithdrawalOverTheBalanceComesBackAsSystemError()
        {
            Booted.Start();
            ScSystemError error = null;
            EventCallback seen = e => error = (ScSystemError)e.data;
            IEventDispatcher dispatcher = Ball2k<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
            // The listener is on the context dispatcher, not the reply one; it is removed in
            // finally, and the code is checked only after the wait succeeded.
            dispatcher.AddListener("Server_SystemError", seen);
            try
            {
                Ball2k<Ball2kMessageSender>().Cs_Ball_Withdraw(new CsBallWithdraw
                {
                    amount = 100, alipayAccount = "a@b.cn", realName = "Li", mobilePhone = "13800000000"
                });
                Assert.True(Booted.Until(() => error != null));
            }
            finally
            {
                dispatcher.RemoveListener("Server_SystemError", seen);
            }
            Assert.Equal("1002", error.code);
        }
    }
}
