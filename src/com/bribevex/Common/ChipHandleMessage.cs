using com.bribevex.Context.Game.Activity;
using com.bribevex.Context.Game.Tower;

namespace com.bribevex.Common
{
    /// <summary>
    /// The phone-chip activity's server messages: sign-in and wheel draws go to the server; the
    /// state it answers with is copied into ActivityModel's phoneChipServerData.
    /// </summary>
    public static class ChipHandleMessage
    {
        public static void SendPhoneInitMsg(int level)
        {
            new CGPhoneInit(level).SendMessage();
        }

        public static void SendPhoneSignMsg(int level)
        {
            new CGPhoneSign(level).SendMessage();
        }

        public static void SendPhoneDrawMsg(int level)
        {
            new CGPhoneDraw(level).SendMessage();
        }

        public static void HandleMessage(GCPhoneInit gc)
        {
            PhoneChipServerData data = Singleton<ActivityModel>.Instance.serverActivityData.phoneChipServerData;
            data.phoneSignDay = gc.phoneSignDay;
            data.phoneChip = gc.phoneChip;
            data.redChip = gc.redChip;
            data.phoneDrawCount = gc.phoneDrawCount;
            data.phoneSignMs = gc.phoneSignMs;
        }

        // The day just signed credits its gold, and its slot (0-based) is redrawn.
        public static void HandleMessage(GCPhoneSign gc)
        {
            HandleMessage((GCPhoneInit)gc);
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.ChangeCoinSignal.Dispatch(ManagerMediator.DataManager.GetTableData<TableTemplatePhoneSign>(gc.phoneSignDay).Gold);
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.RefreshChipDailySignSignal.Dispatch(gc.phoneSignDay - 1);
        }

        // Only the draw count is taken here: the wheel adds the prize to the chips when it stops.
        public static void HandleMessage(GCPhoneDraw gc)
        {
            Singleton<ActivityModel>.Instance.serverActivityData.phoneChipServerData.phoneDrawCount = gc.phoneDrawCount;
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.StartChipTurnSignal.Dispatch(gc);
        }
    }
}
