// Stands in for the game's server: the state it keeps per player (saved to its
// state file). Field names that go over the wire are written as the client reads them.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    // A player of the com.bribevex screens: WeChat login, junior.htm, platform.htm, commonTool.htm.
    public class Player
    {
        public string Id;
        public string OpenId;
        public string NickName;
        public string ClientData = "{}";
        public long CreateTime;
        public string Day = "";
        public int LoginDays;
        public long LoginLatest;
        public int Grade;
        public int RedPackCoinSignDays, CashSignDays;
        public long RedPackCoinSignTime, CashSignTime;
        public List<int> SignRewarded = new List<int>();
        public long RedPackCoin, PaperMoney, PaperMoneyFree, PaperMoneyFreeTime, LegalMoney;
        public int PaperMoneyFreeCount, PaperMoneyVideoCount, VideoCount;
        public List<int> Payments = new List<int>();
        public List<Work> Tasks = new List<Work>();
        public List<CoinRecord> Records = new List<CoinRecord>();
        public int PhoneSignDay, PhoneChip, RedChip, PhoneDrawCount;
        public long PhoneSignMs;
        public List<AwardRecord> NewerAwards = new List<AwardRecord>();
    }

    // Tasks 1-4 are the daily plan (count towards a target, status 0 running, 1 claimable,
    // 2 claimed); 5-9 are the jobs (time is when the job started, "" when idle).
    public class Work
    {
        public int id;
        public int count;
        public int status;
        public string time = "";
    }

    public class CoinRecord
    {
        public long coin;
        public string time;
        public string reason;
    }

    public class AwardRecord
    {
        public int taskId;
        public long noticeTime;
    }

    // A user of the red-packet SDK (redPack.htm); money in cents.
    public class RedPackUser
    {
        public string Id;
        public int Total;
        public bool Pending = true;
        public int OpenedToday;
        public string Day = "";
        public List<RedPackOrder> Orders = new List<RedPackOrder>();
    }

    public class RedPackOrder
    {
        public string orderId;
        public int amount;
        public long createTime;
        public bool completed;
        public string alipayAccount;
    }

    // A user of the Ball2k part (api/messages); money in yuan.
    public class Ball2kUser
    {
        public long UserId;
        public string ProviderUserId;
        public string Token;
        public double Balance;
        public bool NewUserOptUsed, NewUserOptOffered;
        public Dictionary<string, double> Gifts = new Dictionary<string, double>();
        public int GiftsToday;
        public string Day = "";
        public List<Dictionary<string, object>> Orders = new List<Dictionary<string, object>>();
        public List<Dictionary<string, string>> Connections = new List<Dictionary<string, string>>();
        public int Tickets = 3, TotalAttacks;
        public DateTime TicketReady;
        public List<ArenaRecord> Targets = new List<ArenaRecord>();
        public List<ArenaRecord> Defense = new List<ArenaRecord>();
        public List<ArenaRecord> Attacks = new List<ArenaRecord>();
    }

    // state: 1 the attack was won; 2 lost (for a defence record: robbed); 0 not fought yet.
    public class ArenaRecord
    {
        public string id;
        public long userId;
        public int state;
        public double balance;
        public double bonus;
        public double loss;
    }
}
