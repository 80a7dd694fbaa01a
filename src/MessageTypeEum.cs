
    /// <summary>
    /// Central list of message names exchanged with the server, kept as static strings so senders
    /// and handlers agree on each name. The first four are plain static fields and can be
    /// reassigned at runtime, while the rest are readonly.
    /// </summary>
    public class MessageTypeEum
    {
        //发送到服务器的开始游戏消息名
        public static string SartGame = "SartGame";
        public static string Message2 = "bbbb";
        public static string Message3 = "cccc";
        public static string Message4 = "dddd";
        //账号登陆
        public static readonly string account_sign_in_social = "account_sign_in_social";
        //系统保持链接
        public static readonly string system_keep_alive = "system_keep_alive";
        //连接服务端错误信息
        public static readonly string system_error = "system_error";

        public static readonly string system_client_report = "system_client_report";

        /// <summary>
        /// Field names here differ from the string values they hold; the value, not the field name,
        /// is what identifies the message.
        /// </summary>
        public static readonly string Ball_getMyEat = "redHong_m103001";
        public static readonly string Ball_getBallState = "redHong_m103002";

        public static readonly string Ball_openBall = "redHong_m103003";
        public static readonly string Ball_Withdraw = "redHong_m103004";
        public static readonly string Ball_getKnapsackOrders = "redHong_m103005";

        public static readonly string system_getGameOptionValue = "system_getGameOptionValue";

        public static readonly string account_connectSocial = "account_connectSocial";
        public static readonly string account_getSocialConnections = "account_getSocialConnections";
    }
