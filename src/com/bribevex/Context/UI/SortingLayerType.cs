namespace com.bribevex.Context.UI
{
    /// <summary>
    /// The UI sorting layers, bottom to top; each name is a Canvas sortingLayerName. A popup is
    /// raised one layer above the view under it while it stays in [Begin, End).
    /// </summary>
    public enum SortingLayerType
    {
        Background,
        Begin,
        PopUp1,
        PopUp2,
        PopUp3,
        Top,
        End,
    }
}
