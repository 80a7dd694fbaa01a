using UnityEngine;
using strange.extensions.mediation.impl;

/// <summary>
/// Mediator of the old skin shop. ShopItem tiles find it on CanvasUI/ShopUI and call the two
/// Choice methods; a chosen ball skin is put on the board's balls at once.
/// </summary>
public class ShopUIMediator : EventMediator
{
    [Inject]
    public ShopUIView view { get; set; }

    [Inject]
    public Model model { get; set; }

    public int curBallSkinID;
    public int curBgSkinID;

    public override void OnRegister()
    {
        view.Init();
        curBallSkinID = model.GetChoiceBallSkin("");
        curBgSkinID = model.GetChoiceBgSkin("");
        model.UI_View_Dic.Add(UIName.ShopUI, view);
        view.dispatcher.AddListener(ShopUIView.Event_Refresh, () => view.ShowItems(model.skinData));
        view.dispatcher.AddListener(ShopUIView.Event_OnClickCloseBtn, () => view.ShowVisible(false));
    }

    /// <summary>
    /// isSave stores the choice in the player's save, so it holds after a restart.
    /// </summary>
    public void ChoiceNewBallSkin(GameObject item, bool isSave)
    {
        ShopItem shopItem = item.GetComponent<ShopItem>();
        curBallSkinID = shopItem.GetInfoID();
        if (isSave)
        {
            model.SetChoiceBallSkin(curBallSkinID, "");
        }
        view.RefreshItems();
        dispatcher.Dispatch(ApplicationCmd.MainGame_ChangeBallSkin, shopItem.GetShowImg());
    }

    public void ChoiceNewBgSkin(GameObject item, bool isSave)
    {
        curBgSkinID = item.GetComponent<ShopItem>().GetInfoID();
        if (isSave)
        {
            model.SetChoiceBgSkin(curBgSkinID, "");
        }
        view.RefreshItems();
    }
}
