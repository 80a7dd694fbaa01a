/*
 * Holds timing figures for one prefab's instantiation and UI setup, plus the atlases it uses. It
 * renders them either as a readable log line or as a tab-separated row. GetFileHead gives the
 * header line for rows made by GetFileContent, and both list their columns in the same order.
 */
using System.Collections.Generic; 
namespace com.bribevex.Common
{
    [Hotfix]
    public class StopWatchPrefabPerReport
    {
        public string GameObjectName;

        public List<string> AtliasNameList = new List<string>();

        public long InstiateTime;
        
        public long UiInjectTime;

        public long CreateUIviewTime;
        
        public long ShowUiTime;

        public long InitAfterShowTime;

        /// <summary>
        /// AtlasCount is a separate field and is not computed from AtliasNameList, so the two can
        /// differ.
        /// </summary>
        public int AtlasCount;

        public bool IsFull;

        public string GetLog()
        {
            string atlasNames = string.Empty;
            foreach (var atlasName in AtliasNameList)
            {
                // Each name gets a "+++" prefix, so a non-empty result starts with the separator
                // and an empty list gives an empty string.
                atlasNames += "+++" + atlasName;
            }
            return "预设体名字[ " + GameObjectName + " ]，实例化时间[ " + InstiateTime + " ]，反射时间[ " + UiInjectTime + " ]，createUIview时间[ " + CreateUIviewTime + " ]，showUI时间[ " + ShowUiTime + " ]，InitAfter时间[ " + InitAfterShowTime + " ]，图集个数个数[ " + AtlasCount + "],所包含所有图集的名字" + atlasNames;
        }

        public static string GetFileHead()
        {
            return "预设体名字\t" +
                   "实例化时间\t" +
                   " 反射时间\t" +
                   "createUIview时间\t" +
                   "showUI时间\t" +
                   "InitAfter时间\t" +
                    "总的消耗时间\t" +
                   "图集个数个数\t" ;
                    
        }

        public string GetFileContent()
        {

            string atlasNames = string.Empty;
            foreach (var atlasName in AtliasNameList)
            {
                // Each atlas name adds its own trailing column beyond those the header names, so
                // rows can be wider than the header.
                atlasNames += "\t" + atlasName;
            }

            // The total column adds only the instantiate, inject and InitAfter times, for example
            // 10 + 5 + 20 = 35. The CreateUIview and ShowUi times are left out of it.
            return GameObjectName + "\t" +
                   InstiateTime + "\t" +
                   UiInjectTime + "\t" +
                   CreateUIviewTime + "\t" +
                   ShowUiTime + "\t" +
                   InitAfterShowTime + "\t" +
                   (InitAfterShowTime+UiInjectTime+InstiateTime) + "\t" +
                   AtlasCount + "\t"+
                   atlasNames;
        }
    }
}
