using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Table/OperateReason: reasons sent with a red-coin gain (video, free, pass level).
    /// </summary>
    public class TableTemplateOperateReason : TableTemplateBase
    {
        public string Name;

        /// <summary>
        /// The rows in file order.
        /// </summary>
        public static List<TableTemplateOperateReason> OperateReasons
        {
            get
            {
                var reasons = new List<TableTemplateOperateReason>();
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateOperateReason>(reasons.Add);
                return reasons;
            }
        }

        public TableTemplateOperateReason(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Name);
        }
    }
}
