namespace RedArena{
	 public enum ArenaEventType{
			/// <summary>
			/// Values are implicit, so HomeOpenReq is 2. Inserting a member renumbers every event
			/// after it.
			/// </summary>
			CommandSetup,

	        /// <summary>
	        /// 弹出SPI弹窗
	        /// </summary>
			SpiNotice,

	        /// <summary>
	        /// 首页
	        /// </summary>
            HomeOpenReq,

	        /// <summary>
	        /// 历史战报
	        /// </summary>
            HistoryOpenReq,

	        /// <summary>
	        /// 被挑战详情
	        /// </summary>
            DefenseRecordOpenReq,

            ArenaInfoReq,
            ArenaInfo,

	        /// <summary>
	        /// 挑战对手 
	        /// </summary>
            AttackReq,
            AttackResult,

            RefreshTargetReq,

	        /// <summary>
	        /// 购买挑战券
	        /// </summary>
            AddTicketReq,

            CheckHeartBeatReq,

            DefenseRecordNotice,

            /// <summary>
            /// 打开猜拳页签
            /// </summary>
            OpenGuessingGame,

            /// <summary>
            /// 猜拳结束
            /// </summary>
            GuessingGameEnd,

            SetArenaScale,

            /// <summary>
            /// 可复仇激活
            /// </summary>
            SetRevangeActive,
	}
}
