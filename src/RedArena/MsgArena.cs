/*
 * Defines the arena's wire messages: Cs types are requests the client sends and Sc types are the
 * server's replies, paired by region. Every reply carries a PsArena snapshot of tickets, attack
 * totals, the add-ticket cooldown and three record lists, which ArenaManager turns into ArenaInfo.
 * ToString is overridden with reflection so the manager's log lines show field values.
 */
using System.Collections.Generic;
using Mmo;

namespace RedArena {

public abstract class BasedProtoMsg : global::BasedProtoMsg {
    public override string ToString() {
        return ObjectUtils.ToStringReflection(this);
    }
}

#region PsArena
public class PsArena : BasedProtoMsg {
    public int                              tickets                 { get; set; } // 当前抢夺次数
    public int                              totalAttacks            { get; set; } // 累计抢夺次数
    public string                           addTicketReadyTime      { get; set; } // 增加抢夺次数冷却时间
    public List<PsArenaRecordEntry>         targetUsers             { get; set; } // 对手
    public List<PsArenaRecordEntry>         defenseRecords          { get; set; } // 防御记录
    public List<PsArenaRecordEntry>         attackRecords           { get; set; } // 攻击记录
}

/// <summary>
/// One entry of the target, defense and attack lists, with an id, a user id, a state and three
/// amounts.
/// </summary>
public class PsArenaRecordEntry : BasedProtoMsg {
    public string id;
    public long userId;
    public int state;
    public double balance;
    public double bonus;
    public double loss;
}
#endregion

#region CsArenaGetArena
public class CsArenaGetArena : BasedProtoMsg {
}

public class ScArenaGetArena : BasedProtoMsg {
    public PsArena redArena { get; set; }
}
#endregion

#region CsArenaGetTargetUsers
public class CsArenaGetTargetUsers : BasedProtoMsg {
    /// <summary>
    /// ArenaManager sends 1 here when the player asks for a manual refresh of opponents.
    /// </summary>
    public int refreshFlag { get; set; }
}

public class ScArenaGetTargetUsers : BasedProtoMsg {
    public PsArena redArena { get; set; }
}
#endregion

#region CsArenaAddTicket
public class CsArenaAddTicket : BasedProtoMsg {
}

public class ScArenaAddTicket : BasedProtoMsg {
    public PsArena redArena { get; set; }
}
#endregion

#region CsArenaAttackTarget
public class CsArenaAttackTarget : BasedProtoMsg {
    public int recordType { get; set; }
    public string recordId { get; set; }
}
public class ScArenaAttackTarget : BasedProtoMsg {
    public int recordType { get; set; }
    public string recordId { get; set; }
    public PsArena redArena { get; set; }
    /// <summary>
    /// The attacked record; ArenaManager wraps it as the last attack result, whose state decides
    /// win or loss.
    /// </summary>
    public PsArenaRecordEntry attackTarget { get; set; }
}
#endregion

#region CsArenaCheckHeartBeat
public class CsArenaCheckHeartBeat : BasedProtoMsg {
}
public class ScArenaCheckHeartBeat : BasedProtoMsg {
    public PsArena redArena { get; set; }
}
#endregion

}
