/*
 * Two-state flag for RedArena code: Idle until it becomes Initialized.
 */
namespace RedArena{
    public enum RunningState{
        Idle,
        Initialized
    }
}
