using UnityEngine.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    // Shows a notice on the marquee column; GuangBoModel hides the column when its time is up.
    public class GuangBoColumnCommand : CommandBase
    {
        [Inject]
        public string Content { get; set; }

        public override void Execute()
        {
            Text text = UIModel.GuangBoColumn.GetComponent<Text>();
            if (null == text)
            {
                text = UIModel.GuangBoColumn.AddComponent<Text>();
            }
            text.text = Content;
            UIModel.GuangBoColumn.SetActive(true);
        }
    }
}
