// Stands in for the game's server: the com.bribevex actions of platform.htm
// (WeChat login, cash-out), junior.htm (player state, sign-in, wallet, tasks), commonTool.htm
// (beginner award, phone-chip activity) and the red-packet SDK's redPack.htm.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        // The rules the client's screens show (TowerModel, Table/PiggyBank*, PhoneSign, PhoneDrawShow).
        private static readonly int[] PlanTarget = { 3, 1, 5, 3 };
        private static readonly int[] PlanReward = { 100, 100, 200, 100 };
        private static readonly int[] WorkReward = { 50, 100, 200, 400, 800 };
        private const int VideoTaskReward = 1500;
        private static readonly long[] LevelTarget = { 1000, 3000, 6000, 10000, 20000, 50000 };
        private static readonly int[] SevenDayReward = { 3000, 3000, 5000, 5000, 8000, 8000, 10000 };
        private static readonly float[] CashTier = { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.5f, 0.5f, 0.5f, 1f, 2f, 15f, 100f };
        private static readonly int[] CashLoginDays = { 1, 1, 1, 1, 2, 3, 5, 7, 10, 15, 20, 30 };
        private static readonly int[] CashVideos = { 0, 20, 40, 60, 80, 115, 150, 185, 285, 485, 1685, 3685 };
        private static readonly float[] LegalTier = { 0.3f, 0.5f, 1f, 2f, 5f, 10f, 50f };
        private const float ReviewAmount = 10f;
        private const int WalletFreeMax = 3, WalletVideoMax = 10, WalletFreeCdMs = 120000, PhoneDrawMax = 10;
        private static readonly int[] PhoneDrawWeight = { 20, 10, 20, 10, 15, 5, 15, 5 };

        private readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
        private readonly Dictionary<string, RedPackUser> _redPackUsers = new Dictionary<string, RedPackUser>();

        private object Platform(string action, JsonObject req, string baseUrl)
        {
            switch (action)
            {
                case "juniorWeixinLogin":
                {
                    string code = Str(req, "code");
                    if (code == "")
                    {
                        return Ok("success", false, "userInfoReqSuccess", false);
                    }
                    // The same login code always maps to the same WeChat account.
                    string openid = "o" + Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(code))).Substring(0, 16).ToLowerInvariant();
                    Player p = _players.Values.FirstOrDefault(x => x.OpenId == openid);
                    if (p == null)
                    {
                        p = NewPlayer((_players.Count + 1).ToString());
                        p.OpenId = openid;
                        p.NickName = "player" + p.Id;
                    }
                    return Ok("success", true, "userInfoReqSuccess", true, "openid", openid, "access_token", Guid.NewGuid().ToString("N"),
                        "avatar", baseUrl + "avatar/" + p.Id + ".png", "nickName", p.NickName, "playerId", p.Id);
                }
                case "juniorWeixinCash":
                {
                    Player p = _players.Values.FirstOrDefault(x => x.OpenId == Str(req, "openid"));
                    return p == null ? Err(ErrNotLoggedIn) : Cash(Find(p.Id), (int)Num(req, "chargeId"));
                }
            }
            return Err(ErrBadRequest);
        }

        // chargeId 1: the wallet's first level reward; 2-13: red-packet coin tiers, in order;
        // 19-25: pocket-money (LingHua) tiers. Large amounts wait for review (permit false).
        private object Cash(Player p, int chargeId)
        {
            float amount;
            if (chargeId == 1)
            {
                amount = 0.3f;
                if (Level(p) < 2 || p.Payments.Contains(1))
                {
                    return Ok("permit", true, "success", false, "platformMoney", amount);
                }
            }
            else if (chargeId >= 2 && chargeId <= 13)
            {
                int i = chargeId - 2;
                amount = CashTier[i];
                if (p.Payments.Contains(chargeId) || (chargeId > 2 && !p.Payments.Contains(chargeId - 1))
                    || p.LoginDays < CashLoginDays[i] || p.VideoCount < CashVideos[i])
                {
                    return Ok("permit", true, "success", false, "platformMoney", amount);
                }
                if (p.RedPackCoin < (long)Math.Round(amount * 10000))
                {
                    return Err(ErrBalance);
                }
            }
            else if (chargeId >= 19 && chargeId <= 25)
            {
                amount = LegalTier[chargeId - 19];
                if (p.LegalMoney < (long)Math.Round(amount * 100))
                {
                    return Err(ErrBalance);
                }
            }
            else
            {
                return Err(ErrBadRequest);
            }
            if (amount >= ReviewAmount)
            {
                return Ok("permit", false, "success", false, "platformMoney", amount);
            }
            if (chargeId >= 19)
            {
                p.LegalMoney -= (long)Math.Round(amount * 100);
            }
            else if (chargeId >= 2)
            {
                p.RedPackCoin -= (long)Math.Round(amount * 10000);
                AddRecord(p, -(long)Math.Round(amount * 10000), "CASH");
            }
            p.Payments.Add(chargeId);
            return Ok("permit", true, "success", true, "platformMoney", amount);
        }

        private object Junior(string action, JsonObject req)
        {
            Player p = Find(Str(req, "playerId"));
            if (p == null)
            {
                return Err(ErrNotLoggedIn);
            }
            switch (action)
            {
                case "LOGIN":
                    p.LoginLatest = NowMs();
                    return Ok("createTime", p.CreateTime, "serverTime", NowMs(), "taskList", p.Tasks,
                        "intData", new
                        {
                            redPackCoinSignDays = p.RedPackCoinSignDays, cashSignDays = p.CashSignDays,
                            redPackCoinSignStatus = IsToday(p.RedPackCoinSignTime) ? 1 : 0, cashSignStatus = IsToday(p.CashSignTime) ? 1 : 0,
                            loginDays = p.LoginDays, grade = p.Grade, paperMoneyLevel = Level(p), paperMoneyFreeCount = p.PaperMoneyFreeCount,
                            paperMoneyVideoCount = p.PaperMoneyVideoCount, videoCount = p.VideoCount
                        },
                        "intListData", new { paymentList = p.Payments, redPackCoinSignReward = SevenDayReward },
                        "longData", new { redPackCoin = p.RedPackCoin, paperMoney = p.PaperMoney, paperMoneyFree = p.PaperMoneyFree },
                        "stringData", new { },
                        "timeData", new { loginLatest = p.LoginLatest, redPackCoinSignTime = p.RedPackCoinSignTime, cashSignTime = p.CashSignTime, paperMoneyFreeTime = p.PaperMoneyFreeTime },
                        "intKeyValueListData", new { },
                        "data", new { clientData = JsonNode.Parse(p.ClientData) });
                case "SIGN":
                {
                    // signType 0: seven-day red-packet coin sign-in; 1: ten-day cash sign-in.
                    bool seven = Num(req, "signType") == 0;
                    if (IsToday(seven ? p.RedPackCoinSignTime : p.CashSignTime) || (seven ? p.RedPackCoinSignDays >= 7 : p.CashSignDays >= 10))
                    {
                        return Err(ErrNoChance);
                    }
                    if (seven)
                    {
                        p.RedPackCoinSignTime = NowMs();
                        return Ok("signDays", ++p.RedPackCoinSignDays);
                    }
                    p.CashSignTime = NowMs();
                    return Ok("signDays", ++p.CashSignDays);
                }
                case "SIGN_REWARD":
                {
                    int day = (int)Num(req, "rewardId");
                    if (day < 1 || day > p.RedPackCoinSignDays || p.SignRewarded.Contains(day))
                    {
                        return Err(ErrBadRequest);
                    }
                    p.SignRewarded.Add(day);
                    int reward = SevenDayReward[day - 1];
                    p.RedPackCoin += reward;
                    AddRecord(p, reward, "SIGN");
                    return Ok("redPackCoin", p.RedPackCoin, "reward", reward);
                }
                case "RED_PACK_COIN":
                {
                    long coin = (long)Num(req, "coin");
                    if (coin <= 0 || coin > 30000)
                    {
                        return Err(ErrBadRequest);
                    }
                    p.RedPackCoin += coin;
                    AddRecord(p, coin, Str(req, "reason"));
                    return Ok("redPackCoinRecord", p.Records);
                }
                case "RED_PACK_COIN_RECORD":
                    return Ok("redPackCoinRecord", p.Records);
                case "UPGRADE":
                    p.Grade++;
                    Progress(p, 3);
                    return Ok("taskList", p.Tasks);
                case "USE_WELFARE":
                    Progress(p, 4);
                    return Ok("taskList", p.Tasks);
                case "CLIENT_DATA":
                    if (!(Parse(Str(req, "data"), new JsonObject()) is JsonObject data) || data.Count == 0)
                    {
                        return Err(ErrBadRequest);
                    }
                    p.ClientData = data.ToJsonString();
                    return Ok();
                case "LEGAL_MONEY":
                    return Ok("legalMoney", p.LegalMoney);
                case "PAPER_MONEY_FREE":
                {
                    if (p.PaperMoneyFreeCount >= WalletFreeMax || NowMs() - p.PaperMoneyFreeTime < WalletFreeCdMs)
                    {
                        return Err(ErrNoChance);
                    }
                    p.PaperMoneyFree = 50 + 10 * Level(p);
                    p.PaperMoney += p.PaperMoneyFree;
                    p.PaperMoneyFreeCount++;
                    p.PaperMoneyFreeTime = NowMs();
                    return Ok("paperMoneyLevel", Level(p), "paperMoneyFreeCount", p.PaperMoneyFreeCount, "paperMoney", p.PaperMoney,
                        "paperMoneyFreeTime", p.PaperMoneyFreeTime, "paperMoneyFree", p.PaperMoneyFree);
                }
                case "VIDEO":
                {
                    // type: 0 NORMAL, 1 TASK (claim taskId at the video rate), 2 PAPER_MONEY_VIDEO,
                    // 3 PAPER_MONEY_FREE_VIDEO (the last free collect, twenty times in all).
                    int type = (int)Num(req, "type");
                    if (type == 1 && Claim(p, (int)Num(req, "taskId"), true) < 0)
                    {
                        return Err(ErrBadRequest);
                    }
                    if (type == 2)
                    {
                        if (p.PaperMoneyVideoCount >= WalletVideoMax)
                        {
                            return Err(ErrNoChance);
                        }
                        p.PaperMoneyVideoCount++;
                        p.PaperMoney += 100 + 20 * Level(p);
                        Progress(p, 1);
                    }
                    if (type == 3)
                    {
                        if (p.PaperMoneyFree <= 0)
                        {
                            return Err(ErrBadRequest);
                        }
                        p.PaperMoney += p.PaperMoneyFree * 19;
                        p.PaperMoneyFree = 0;
                    }
                    p.VideoCount++;
                    return Ok("type", type, "videoCount", p.VideoCount, "paperMoneyLevel", Level(p), "paperMoneyVideoCount", p.PaperMoneyVideoCount,
                        "paperMoney", p.PaperMoney, "taskList", p.Tasks);
                }
                case "TASK_WORK":
                {
                    int id = (int)Num(req, "taskId");
                    if (id < 5 || id > 9)
                    {
                        return Err(ErrBadRequest);
                    }
                    if (p.Tasks.Skip(4).Any(t => t.time != ""))
                    {
                        return Err(ErrWorking);
                    }
                    p.Tasks[id - 1].time = TimeText(Clock());
                    return Ok("taskList", p.Tasks);
                }
                case "TASK_REWARD":
                    if (Claim(p, (int)Num(req, "taskId"), false) < 0)
                    {
                        return Err(ErrBadRequest);
                    }
                    return Ok("taskList", p.Tasks, "paperMoney", p.PaperMoney, "paperMoneyLevel", Level(p));
            }
            return Err(ErrBadRequest);
        }

        private object CommonTool(string action, JsonObject req)
        {
            string id = action.StartsWith("PHONE") ? Str(req, "redPackId") : Str(req, "userId");
            if (id == "")
            {
                return Err(ErrNotLoggedIn);
            }
            Player p = Find(id) ?? NewPlayer(id);
            switch (action)
            {
                case "BEGINNER_DRAW_INFO":
                    return Ok("drawnTaskIds", p.NewerAwards.Select(a => a.taskId));
                case "BEGINNER_DRAW":
                {
                    int taskId = (int)Num(req, "taskId");
                    if (taskId <= 0 || p.NewerAwards.Any(a => a.taskId == taskId))
                    {
                        return Err(taskId <= 0 ? ErrBadRequest : ErrNoChance);
                    }
                    p.NewerAwards.Add(new AwardRecord { taskId = taskId, noticeTime = NowMs() });
                    return Ok();
                }
                case "BEGINNER_DRAW_RECORD":
                    return Ok("records", p.NewerAwards);
                case "PHONE_INIT_V2":
                    return PhoneState(p);
                case "PHONE_SIGN_V2":
                {
                    if (IsToday(p.PhoneSignMs) || p.PhoneSignDay >= 7)
                    {
                        return Err(ErrNoChance);
                    }
                    p.PhoneSignMs = NowMs();
                    p.PhoneSignDay++;
                    // Days 2 and 6 give phone chips, 4 and 7 red-packet chips (the others coins).
                    p.PhoneChip += p.PhoneSignDay == 2 ? 1 : p.PhoneSignDay == 6 ? 2 : 0;
                    p.RedChip += p.PhoneSignDay == 4 ? 1 : p.PhoneSignDay == 7 ? 2 : 0;
                    return PhoneState(p);
                }
                case "PHONE_DRAW_V2":
                {
                    if (p.PhoneDrawCount >= PhoneDrawMax)
                    {
                        return Err(ErrNoChance);
                    }
                    int roll = _random.Next(PhoneDrawWeight.Sum()), pos = 0;
                    while (roll >= PhoneDrawWeight[pos])
                    {
                        roll -= PhoneDrawWeight[pos++];
                    }
                    pos++;
                    // Slots 2 and 6 are phone chips, 4 and 8 red-packet chips, the rest coins.
                    int reward = pos % 2 == 0 ? 1 : 1 + _random.Next(5);
                    p.PhoneChip += pos == 2 || pos == 6 ? reward : 0;
                    p.RedChip += pos == 4 || pos == 8 ? reward : 0;
                    p.PhoneDrawCount++;
                    return Ok("pos", pos, "rewardNum", reward, "phoneDrawCount", p.PhoneDrawCount);
                }
            }
            return Err(ErrBadRequest);
        }

        private static object PhoneState(Player p)
        {
            return Ok("phoneSignDay", p.PhoneSignDay, "phoneChip", p.PhoneChip, "redChip", p.RedChip,
                "phoneDrawCount", p.PhoneDrawCount, "phoneSignMs", p.PhoneSignMs);
        }

        // The red-packet SDK: a packet waits after redPackRand (a new user's first one at once);
        // redPackGain opens it, smaller as the balance nears 30 yuan; redPackDraw withdraws.
        private object RedPack(string action, JsonObject req)
        {
            RedPackUser u;
            _redPackUsers.TryGetValue(Str(req, "id"), out u);
            if (action == "redPackInfo" && u == null)
            {
                u = new RedPackUser { Id = "r" + (_redPackUsers.Count + 1) };
                _redPackUsers[u.Id] = u;
            }
            if (u == null)
            {
                return Err(ErrNotLoggedIn);
            }
            if (u.Day != Today())
            {
                u.Day = Today();
                u.OpenedToday = 0;
            }
            switch (action)
            {
                case "redPackInfo":
                    return Ok("id", u.Id, "redPackTotal", u.Total, "redPackExist", u.Pending);
                case "redPackRand":
                    u.Pending = u.Pending || u.OpenedToday < 40;
                    return Ok("redPackExist", u.Pending);
                case "redPackGain":
                {
                    if (!u.Pending)
                    {
                        return Err(ErrNoChance);
                    }
                    int amount = Math.Clamp((3000 - u.Total) / 5, 10, 300);
                    u.Pending = false;
                    u.OpenedToday++;
                    u.Total += amount;
                    return Ok("amount", amount, "redPackTotal", u.Total, "redPackExist", false);
                }
                case "redPackDraw":
                {
                    int amount = (int)Num(req, "amount");
                    if (Str(req, "alipayAccount") == "" || Str(req, "realName") == "" || Str(req, "mobilePhone").Length != 11)
                    {
                        return Err(ErrBadRequest);
                    }
                    if (amount <= 0 || amount > u.Total)
                    {
                        return Ok("success", false, "orderId", "", "redPackTotal", u.Total);
                    }
                    var order = new RedPackOrder { orderId = "R" + NowMs(), amount = amount, createTime = NowMs(), alipayAccount = Str(req, "alipayAccount") };
                    u.Orders.Add(order);
                    u.Total -= amount;
                    return Ok("success", true, "orderId", order.orderId, "redPackTotal", u.Total);
                }
                case "redPackDrawRecord":
                {
                    RedPackOrder last = u.Orders.LastOrDefault();
                    return last == null ? Ok("recordExist", false)
                        : Ok("recordExist", true, "completed", last.completed, "createTime", last.createTime, "amount", last.amount, "orderId", last.orderId);
                }
            }
            return Err(ErrBadRequest);
        }

        // ---- player state
        private Player NewPlayer(string id)
        {
            var p = new Player { Id = id, CreateTime = NowMs() };
            for (int i = 1; i <= 9; i++)
            {
                p.Tasks.Add(new Work { id = i });
            }
            _players[id] = p;
            Daily(p);
            return p;
        }

        private Player Find(string id)
        {
            Player p;
            if (id == null || !_players.TryGetValue(id, out p))
            {
                return null;
            }
            Daily(p);
            return p;
        }

        // A new day: one more login day, the wallet's and the wheel's daily counts and the plan
        // tasks start again.
        private static void Daily(Player p)
        {
            if (p.Day == Today())
            {
                return;
            }
            p.Day = Today();
            p.LoginDays++;
            p.PaperMoneyFreeCount = 0;
            p.PaperMoneyVideoCount = 0;
            p.PhoneDrawCount = 0;
            for (int i = 0; i < 4; i++)
            {
                p.Tasks[i].count = 0;
                p.Tasks[i].status = 0;
            }
        }

        private static int Level(Player p)
        {
            return LevelTarget.Count(t => p.PaperMoney >= t);
        }

        private static void Progress(Player p, int planId)
        {
            Work t = p.Tasks[planId - 1];
            if (t.status == 0 && ++t.count >= PlanTarget[planId - 1])
            {
                t.status = 1;
            }
        }

        // Pays a claimable plan task (1-4) or a started job (5-9); -1 when there is nothing to pay.
        private static long Claim(Player p, int taskId, bool video)
        {
            if (taskId < 1 || taskId > 9)
            {
                return -1;
            }
            Work t = p.Tasks[taskId - 1];
            if (taskId <= 4 ? t.status != 1 : t.time == "")
            {
                return -1;
            }
            long reward = video ? VideoTaskReward : taskId <= 4 ? PlanReward[taskId - 1] : WorkReward[taskId - 5];
            if (taskId <= 4)
            {
                t.status = 2;
            }
            else
            {
                t.time = "";
                Progress(p, 2);
            }
            p.PaperMoney += reward;
            return reward;
        }

        private static void AddRecord(Player p, long coin, string reason)
        {
            p.Records.Insert(0, new CoinRecord { coin = coin, time = TimeText(Clock()), reason = reason });
            if (p.Records.Count > 30)
            {
                p.Records.RemoveAt(30);
            }
        }
    }
}
