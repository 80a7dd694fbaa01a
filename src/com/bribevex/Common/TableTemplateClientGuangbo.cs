using com.bribevex.Context.Game.GuangBo;

namespace com.bribevex.Common
{
    /// <summary>
    /// Table/ClientGuangbo: the client's own marquee notices.
    /// </summary>
    public class TableTemplateClientGuangbo : TableTemplateBase
    {
        public string Content;
        public bool IsCanControl;

        public TableTemplateClientGuangbo(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref Content);
            s.Parse(LineIndex, ref IsCanControl);
        }

        /// <summary>
        /// Fills the default channel's notices from the table (after the tables load).
        /// </summary>
        public static void InitData()
        {
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateClientGuangbo>(row =>
                Singleton<GuangBoModel>.Instance.DefaultChannelGuangBoInfos.Add(new GuangBoInfo
                {
                    Content = row.Content,
                    IsClientGuangBo = true,
                    IsCanControl = row.IsCanControl,
                }));
        }

        /// <summary>
        /// The rows stay loaded; GuangBoModel.Clear empties the notices built from them.
        /// </summary>
        public static void ClearData()
        {
        }
    }
}
