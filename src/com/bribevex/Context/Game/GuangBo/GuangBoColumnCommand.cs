using com.bribevex.Common;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// Shows a notice on the marquee column; GuangBoModel hides the column when its time is up.
    /// </summary>
    public class GuangBoColumnCommand : CommandBase
    {
        [Inject]
        public string Content { get; set; }

        public override void Execute()
        {
            UIModel.GuangBoColumn.TouchComponent<Text>().text = Content;
            UIModel.GuangBoColumn.SetActive(true);
        }
    }
}
