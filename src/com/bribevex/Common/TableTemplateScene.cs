/*
 * Reads one Table/Scene row, which holds only the scene's SceneType after the base fields.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Table/Scene: one row per SceneId.
    /// </summary>
    public class TableTemplateScene : TableTemplateBase
    {
        public SceneType SceneType;

        public TableTemplateScene(int lineIndex) : base(lineIndex) { }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref SceneType);
        }
    }
}
