// Stands in for the game's server: the Ball2k messages. A request body is a
// JSON array of {type, data} envelopes (op codes of MessageTypeEum.cs and
// RedArena/ArenaConfiguration.cs); the reply is an array of envelopes, one per request, with
// system_error {code, message} where a request is refused. Money is in yuan.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        // system_error codes; 1001 is CodeDifinition.KnapsackNum_Limited on the client.
        private const string ErrLimited = "1001", ErrNoMoney = "1002", ErrInvalid = "1003", ErrNoToken = "1004", ErrArena = "1005";

        // Remote switches by option id (system_getGameOptionValue).
        private readonly Dictionary<string, string> Options = new Dictionary<string, string>
        {
            { "7001", "1" }, { "7002", "3" }, { "7003", "3" }, { "1601", "1" }, { "1602", "1" }, { "8001", "5" },
            { "8002", "1" }, { "8003", "20" }, { "11405", "1" }, { "11406", "1" }, { "21405", "1" }, { "21406", "1" }, { "31", "1" },
        };

        // The withdrawal options: amount in yuan, type 1 the new-user one (once per user).
        private static readonly double[][] WithdrawalOpts = { new[] { 0.3, 1 }, new[] { 10.0, 0 }, new[] { 20.0, 0 }, new[] { 50.0, 0 }, new[] { 100.0, 0 } };
        private const int GiftsPerDay = 30, ArenaTickets = 3, ArenaTicketMinutes = 10;

        private readonly Dictionary<long, Ball2kUser> _ball2kUsers = new Dictionary<long, Ball2kUser>();
        private int _recordSeq;

        private string Ball2k(string token, string body)
        {
            var replies = new JsonArray();
            JsonArray requests = Parse(body, new JsonArray());
            Ball2kUser u = _ball2kUsers.Values.FirstOrDefault(x => !string.IsNullOrEmpty(token) && x.Token == token);
            foreach (JsonNode envelope in requests)
            {
                string type = Str(envelope as JsonObject, "type");
                JsonObject data = envelope?["data"] as JsonObject ?? new JsonObject();
                object reply;
                if (type == "account_sign_in_social")
                {
                    reply = SignIn(data, ref u);
                }
                else if (u == null)
                {
                    reply = Refuse(ErrNoToken, "not signed in");
                }
                else
                {
                    if (u.Day != Today())
                    {
                        u.Day = Today();
                        u.GiftsToday = 0;
                    }
                    reply = Ball2kAction(u, type, data);
                }
                string replyType = reply is Refusal ? "system_error" : type;
                replies.Add(new JsonObject { ["type"] = replyType, ["data"] = JsonNode.Parse(Serialize(reply is Refusal r ? r.Data : reply)) });
                Log(type + " " + data.ToJsonString() + " -> " + replyType + " " + replies[replies.Count - 1]["data"].ToJsonString());
            }
            return replies.ToJsonString();
        }

        private class Refusal
        {
            public object Data;
        }

        private static Refusal Refuse(string code, string message)
        {
            return new Refusal { Data = new { code, message } };
        }

        // The social account (the device's id) keeps its user; each sign-in gets a new token.
        private object SignIn(JsonObject data, ref Ball2kUser u)
        {
            string account = Str(data, "providerUserId");
            if (account == "")
            {
                return Refuse(ErrInvalid, "providerUserId missing");
            }
            u = _ball2kUsers.Values.FirstOrDefault(x => x.ProviderUserId == account);
            if (u == null)
            {
                u = new Ball2kUser { UserId = 10001 + _ball2kUsers.Count, ProviderUserId = account };
                _ball2kUsers[u.UserId] = u;
            }
            u.Token = Guid.NewGuid().ToString("N");
            u.NewUserOptOffered = !u.NewUserOptUsed;
            return new { accessToken = u.Token, userId = u.UserId };
        }

        private object Ball2kAction(Ball2kUser u, string type, JsonObject data)
        {
            switch (type)
            {
                case "redHong_m103001":
                    return new { wallet = Wallet(u) };
                case "redHong_m103002":
                {
                    // Type 1: a combo of at least 3 hit balls; type 2: staying in the game.
                    int kind = (int)Num(data, "redPacketType");
                    if (kind != 1 && kind != 2)
                    {
                        return Refuse(ErrInvalid, "redPacketType");
                    }
                    int state = u.GiftsToday >= GiftsPerDay ? 2 : kind == 1 && Num(data, "redPacketParam") < 3 ? 1 : 0;
                    string giftToken = "";
                    if (state == 0)
                    {
                        giftToken = Guid.NewGuid().ToString("N");
                        u.Gifts[giftToken] = Math.Round(Math.Max(0.01, (10 - u.Balance) * 0.05), 2);
                        u.GiftsToday++;
                    }
                    return new { stateCode = state, redPacketType = kind, redPacketToken = giftToken };
                }
                case "redHong_m103003":
                {
                    double amount;
                    string giftToken = Str(data, "redPacketToken");
                    if (!u.Gifts.TryGetValue(giftToken, out amount))
                    {
                        return Refuse(ErrInvalid, "no such red gift");
                    }
                    u.Gifts.Remove(giftToken);
                    int giveUp = Num(data, "giveUpFlag") == 1 ? 1 : 0;
                    if (giveUp == 1)
                    {
                        amount = 0;
                    }
                    u.Balance = Math.Round(u.Balance + amount, 2);
                    return new { resultCode = 100, redPacketAmount = amount, wallet = Wallet(u), giveUpFlag = giveUp };
                }
                case "redHong_m103004":
                    return Withdraw(u, data);
                case "redHong_m103005":
                    return new { orders = Enumerable.Reverse(u.Orders) };
                case "system_getGameOptionValue":
                {
                    string value;
                    Options.TryGetValue(Str(data, "optionId"), out value);
                    return new { appVersion = Str(data, "appVersion"), optionId = Str(data, "optionId"), value };
                }
                case "account_connectSocial":
                    if (Str(data, "providerUserId") == "")
                    {
                        return Refuse(ErrInvalid, "providerUserId missing");
                    }
                    u.Connections.RemoveAll(c => c["providerUserId"] == Str(data, "providerUserId"));
                    u.Connections.Add(new Dictionary<string, string>
                    {
                        { "providerId", Str(data, "providerId") }, { "providerUserId", Str(data, "providerUserId") },
                        { "displayName", Str(data, "nickname") }, { "imageUrl", Str(data, "imageUrl") },
                    });
                    return new { resultCode = 100 };
                case "account_getSocialConnections":
                    return new { connections = u.Connections };
                case "system_keep_alive":
                    return new { clientTimeMillis = Str(data, "clientTimeMillis"), serverTime = NowMs().ToString() };
                case "system_client_report":
                    return data;
                case "redArena_getRedArena":
                case "redArena_checkHeartBeat":
                    return new { redArena = Arena(u) };
                case "redArena_addTicket":
                    Arena(u);
                    if (u.Tickets >= ArenaTickets || Clock() < u.TicketReady)
                    {
                        return Refuse(ErrArena, "no ticket to add yet");
                    }
                    u.Tickets++;
                    u.TicketReady = Clock().AddMinutes(ArenaTicketMinutes);
                    return new { redArena = Arena(u) };
                case "redArena_getTargetUsers":
                    if (Num(data, "refreshFlag") == 1)
                    {
                        u.Targets.Clear();
                    }
                    return new { redArena = Arena(u) };
                case "redArena_attackTarget":
                    return Attack(u, (int)Num(data, "recordType"), Str(data, "recordId"));
            }
            return Refuse(ErrInvalid, "unknown type " + type);
        }

        // A withdrawal: the amount must be one of the options, the new-user one only once, and
        // no more than the balance the server keeps.
        private object Withdraw(Ball2kUser u, JsonObject data)
        {
            double amount = Num(data, "amount");
            double[] opt = WithdrawalOpts.FirstOrDefault(o => Math.Abs(o[0] - amount) < 0.001);
            if (opt == null || Str(data, "alipayAccount") == "" || Str(data, "realName") == "" || Str(data, "mobilePhone").Length < 11)
            {
                return Refuse(ErrInvalid, "invalid withdrawal");
            }
            if (opt[1] == 1 && u.NewUserOptUsed)
            {
                return Refuse(ErrLimited, "new-user withdrawal already taken");
            }
            if (amount > u.Balance + 0.0001)
            {
                return Refuse(ErrNoMoney, "balance " + u.Balance.ToString("0.00", CultureInfo.InvariantCulture) + " is below " + amount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            u.NewUserOptUsed |= opt[1] == 1;
            u.Balance = Math.Round(u.Balance - amount, 2);
            string now = TimeText(Clock());
            var order = new Dictionary<string, object>
            {
                { "id", "W" + u.UserId + "-" + (u.Orders.Count + 1) }, { "createdAt", now }, { "updatedAt", now }, { "dataVersion", 1 },
                { "userId", u.UserId }, { "stateCode", 0 }, { "amount", amount.ToString("0.00", CultureInfo.InvariantCulture) },
                { "alipayAccount", Str(data, "alipayAccount") }, { "realName", Str(data, "realName") }, { "mobilePhone", Str(data, "mobilePhone") },
            };
            u.Orders.Add(order);
            return new { withdrawalOrder = order, wallet = Wallet(u) };
        }

        // The new-user option is offered from a sign-in while it is unused; the list stays the same
        // until the next sign-in, as the client restyles its option items by index (BoxTxUIView.InitValue).
        private object Wallet(Ball2kUser u)
        {
            var opts = WithdrawalOpts.Where(o => o[1] == 0 || !u.NewUserOptUsed).ToList();
            double next = opts.Select(o => o[0]).Where(a => a > u.Balance).DefaultIfEmpty(u.Balance).Min();
            return new
            {
                balance = u.Balance,
                withdrawalRecordFlag = u.Orders.Count > 0 ? 1 : 0,
                minWithdrawalAmount = opts.Min(o => o[0]),
                moreXWithdrawalAmount = Math.Round(next - u.Balance, 2),
                withdrawalOpts = WithdrawalOpts.Where(o => o[1] == 0 || u.NewUserOptOffered).Select(o => new { amount = o[0], type = (int)o[1] }),
            };
        }

        // Tickets come back by redArena_addTicket, one per ArenaTicketMinutes up to ArenaTickets;
        // the targets are the other Ball2k users, filled up with stand-in opponents.
        private object Arena(Ball2kUser u)
        {
            if (u.Targets.Count == 0)
            {
                foreach (Ball2kUser other in _ball2kUsers.Values.Where(x => x != u).Take(3))
                {
                    u.Targets.Add(new ArenaRecord { id = "A" + ++_recordSeq, userId = other.UserId, balance = other.Balance });
                }
                for (int i = u.Targets.Count; i < 3; i++)
                {
                    u.Targets.Add(new ArenaRecord { id = "A" + ++_recordSeq, userId = 900000 + _random.Next(100000), balance = Math.Round(1 + _random.NextDouble() * 9, 2) });
                }
            }
            return new
            {
                tickets = u.Tickets,
                totalAttacks = u.TotalAttacks,
                addTicketReadyTime = u.Tickets < ArenaTickets ? TimeText(u.TicketReady) : "",
                targetUsers = u.Targets,
                defenseRecords = u.Defense,
                attackRecords = u.Attacks,
            };
        }

        // recordType 1 attacks a target, 2 takes revenge on a defence record. A win takes a tenth
        // of the other's balance (at most 1 yuan); a real user loses it and gets a defence record.
        private object Attack(Ball2kUser u, int recordType, string recordId)
        {
            Arena(u);
            ArenaRecord target = (recordType == 2 ? u.Defense : u.Targets).FirstOrDefault(r => r.id == recordId);
            if (u.Tickets <= 0)
            {
                return Refuse(ErrArena, "no tickets left");
            }
            if (target == null)
            {
                return Refuse(ErrInvalid, "no such record");
            }
            u.Tickets--;
            Ball2kUser other;
            _ball2kUsers.TryGetValue(target.userId, out other);
            double balance = other != null ? other.Balance : target.balance;
            bool win = _random.Next(2) == 0;
            double bonus = win ? Math.Round(Math.Min(balance * 0.1, 1), 2) : 0;
            u.Balance = Math.Round(u.Balance + bonus, 2);
            u.TotalAttacks += win ? 1 : 0; // the successful robberies (the client's 抢夺成功总次数)
            if (other != null && bonus > 0)
            {
                other.Balance = Math.Round(other.Balance - bonus, 2);
                other.Defense.Add(new ArenaRecord { id = "A" + ++_recordSeq, userId = u.UserId, state = 2, balance = other.Balance, loss = bonus });
            }
            if (recordType != 2)
            {
                u.Targets.Remove(target);
            }
            else
            {
                target.state = win ? 1 : 2;
            }
            var result = new ArenaRecord { id = "A" + ++_recordSeq, userId = target.userId, state = win ? 1 : 2, balance = balance, bonus = bonus };
            u.Attacks.Add(result);
            return new { recordType, recordId, redArena = Arena(u), attackTarget = result };
        }
    }
}
