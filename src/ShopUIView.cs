/*
 * Builds the old skin shop panel. Init loads the tile prefab, finds the Content container and
 * wires the two tab buttons and the close button, so it must run before any other method. Opening
 * the panel or switching tabs dispatches Event_Refresh, and the mediator answers by calling
 * ShowItems with the saved skin data, which rebuilds the tiles for the current label. RefreshItems
 * only resets the tiles that already exist.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

/// <summary>
/// The old skin shop (CanvasUI/ShopUI): a ball tab and a background tab, each listing its skins
/// as ShopItem tiles made from MyPrefabs/ShopUI/ShopSkinItem.
/// </summary>
public class ShopUIView : View
{
    internal const string Event_OnClickCloseBtn = "Event_OnClickCloseBtn";
    internal const string Event_Refresh = "Event_Refresh";

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    public ShopLabelState label = ShopLabelState.Ball;

    private GameObject itemPrefab;
    private Transform content;

    internal void Init()
    {
        itemPrefab = Util.GetObjPrefabs("ShopSkinItem", "MyPrefabs/ShopUI/ShopSkinItem");
        Transform center = transform.Find("ShopCon");
        content = center.Find("Scroll View").Find("Viewport").Find("Content");
        center.Find("BallBtn").gameObject.AddComponent<Button>().onClick.AddListener(() => ChangeLabel(ShopLabelState.Ball));
        center.Find("BgBtn").gameObject.AddComponent<Button>().onClick.AddListener(() => ChangeLabel(ShopLabelState.Bg));
        transform.Find("CloseBtn").gameObject.AddComponent<Button>().onClick.AddListener(() => dispatcher.Dispatch(Event_OnClickCloseBtn));
    }

    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            // Tiles are rebuilt only when the panel is shown, not when it is hidden.
            dispatcher.Dispatch(Event_Refresh);
        }
    }

    void ChangeLabel(ShopLabelState state)
    {
        // The label is set before the refresh, so ShowItems reads the newly chosen tab.
        label = state;
        dispatcher.Dispatch(Event_Refresh);
    }

    /// <summary>
    /// Rebuilds the tiles of the current tab from the saved skin list.
    /// </summary>
    internal void ShowItems(SkinData skinData)
    {
        // The old tiles are removed first, so the list shows only the current tab's skins.
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            Destroy(content.GetChild(i).gameObject);
        }
        // An empty list for the chosen tab leaves Content with no tiles.
        int count = label == ShopLabelState.Ball ? skinData.buyBallSkinArr.Count : skinData.buyBgSkinArr.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject tile = Instantiate(itemPrefab);
            tile.transform.SetParent(content);
            // SetParent keeps the tile's world scale, so the local scale is reset to one.
            tile.transform.localScale = Vector3.one;
            ShopItem item = tile.AddComponent<ShopItem>();
            if (label == ShopLabelState.Ball)
            {
                item.SetBallData(skinData.buyBallSkinArr[i]);
            }
            else
            {
                item.SetBgData(skinData.buyBgSkinArr[i]);
            }
            item.RestState();
        }
    }

    /// <summary>
    /// Redraws the selection borders after a choice.
    /// </summary>
    internal void RefreshItems()
    {
        foreach (ShopItem item in content.GetComponentsInChildren<ShopItem>())
        {
            item.RestState();
        }
    }
}
