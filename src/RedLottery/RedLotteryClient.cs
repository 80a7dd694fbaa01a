using System.Linq;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedLottery
{
    /// <summary>
    /// Joins the lottery module to the game: sets its command up, gives it the player's numeric id,
    /// counts each red packet the player opens into the running round, and shows its notices as
    /// tips.
    /// </summary>
    public class RedLotteryClient
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public Model model { get; set; }

        [Inject]
        public LotteryProperties lotteryProperties { get; set; }

        [PostConstruct]
        public void Initialize()
        {
            dispatcher.AddListener(LotteryEventType.SpiUserIdRequest, () => dispatcher.Dispatch(LotteryEventType.SpiUserId, GetUserId()));
            dispatcher.AddListener(LotteryEventType.SpiNotice, OnNotice);
            dispatcher.AddListener(ApplicationCmd.UIController_Back_Ball_openBall, OnRedPacketOpened);
            dispatcher.Dispatch(LotteryEventType.CommandSetup);
            Debug.Log("[RedLottery] RedLotteryClient Initialized.");
        }

        /// <summary>
        /// The server's user id once signed in; before that the digits of the id the mock SPI keeps
        /// in PlayerPrefs.
        /// </summary>
        int GetUserId()
        {
            int id;
            if (int.TryParse(model.UserId, out id))
            {
                return id;
            }
            var spi = new MockLotterySpi { LotteryProperties = lotteryProperties };
            return int.Parse(new string(((string)spi.GetUserId()).Where(char.IsDigit).ToArray()));
        }

        /// <summary>
        /// A packet counts when it was taken, not given up.
        /// </summary>
        void OnRedPacketOpened(IEvent evt)
        {
            var reply = evt.data as ScBall_openBall;
            if (reply != null && reply.giveUpFlag == 0 && reply.redPacketAmount > 0)
            {
                dispatcher.Dispatch(LotteryEventType.SpiRedGiftRewardReceived);
            }
        }

        void OnNotice(IEvent evt)
        {
            dispatcher.Dispatch(ApplicationCmd.TipsUI_Tips, evt.data as string);
        }
    }
}
