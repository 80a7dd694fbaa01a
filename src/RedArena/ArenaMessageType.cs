/*
 * Holds the message keys under which ArenaManager registers its response handlers; each value
 * equals its constant's name.
 */
namespace RedArena {
public class ArenaMessageType {
    public const string redArena_getRedArena            = "redArena_getRedArena";
    public const string redArena_getTargetUsers         = "redArena_getTargetUsers";
    public const string redArena_addTicket              = "redArena_addTicket";
    public const string redArena_attackTarget           = "redArena_attackTarget";
    public const string redArena_checkHeartBeat         = "redArena_checkHeartBeat";
}
}
