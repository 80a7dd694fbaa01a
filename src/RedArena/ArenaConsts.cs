/*
 * Integer codes for arena record kinds and for a member's idle, win or loss state.
 */
namespace RedArena
{
    public class ArenaConsts
    {
        public const int RecordTypeTarget = 1;   //挑战记录
        public const int RecordTypeDefense = 2;  //被挑战记录

        public const int MemberStateIdle = 0;
        public const int MemberStateWin = 1;
        public const int MemberStateLoss = 2;
    }
}
