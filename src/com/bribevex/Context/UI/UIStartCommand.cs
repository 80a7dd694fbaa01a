namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Start command of the UI context: makes the template canvases under the UI root.
    /// </summary>
    public class UIStartCommand : CommandBase
    {
        public override void Execute()
        {
            foreach (SortingLayerType sortingLayerType in System.Enum.GetValues(typeof(SortingLayerType)))
            {
                UIModel.GetCanvas(sortingLayerType);
            }
        }
    }
}
