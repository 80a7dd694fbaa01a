/*
 * Connects the key box view to the model: it wires the view's events, writes each rolled reward
 * into the model and refreshes the button panel after keys change. GetReward is called directly by
 * the tiles, not through an event.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

public class KeyBoxUIMediator : EventMediator
{
    [Inject]
    public KeyBoxUIView view { get; set; }
    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        model.UI_View_Dic.Add(UIName.KeyBoxUI, view);

        view.dispatcher.AddListener(KeyBoxUIView.Event_ReSetValueData, ReSetValueData);
        view.dispatcher.AddListener(KeyBoxUIView.Event_OnClick_AddAdKey, OnClick_AddAdKey);
        view.dispatcher.AddListener(KeyBoxUIView.Event_OnClickCloseBtn, OnClickCloseBtn);
    }

    void ReSetValueData()
    {
        view.ReSetValueBack(model);
    }

    public void GetReward(int id, int type, int num)
    {
        KeyBoxItem keyBoxItem = new KeyBoxItem();
        keyBoxItem.state = 1;
        keyBoxItem.num = num;
        // A type other than 1, 2 or 3 grants nothing and leaves the icon empty, yet the tile is
        // still marked opened and a key is still spent.
        if (type == 1)
        {
            keyBoxItem.iconName = "TurnUI_ColorBall";
            keyBoxItem.iconPath = "MyImg/UI/TurnUI/" + keyBoxItem.iconName;
            model.AddPropBall_Fuse(num);
        }
        else if (type == 2)
        {
            keyBoxItem.iconName = "TurnUI_Bomb";
            keyBoxItem.iconPath = "MyImg/UI/TurnUI/" + keyBoxItem.iconName;
            model.AddPropBall_Bomb(num);
        }
        else if (type == 3)
        {
            keyBoxItem.iconName = "TurnUI_Coin";
            keyBoxItem.iconPath = "MyImg/UI/TurnUI/" + keyBoxItem.iconName;
            model.AddCoin(num);
        }
        model.SetKeyBoxList(id, keyBoxItem);

        // Caps the flying icons at 10: 25 coins fly as 10 icons, 4 coins as 4.
        int flyCount = num > 10 ? 10 : num;
        FlyEffectData flyEffectData = new FlyEffectData(flyCount, view.GetVluePosition(id), "coin", 100f, 0.8f);
        flyEffectData.SetImg(keyBoxItem.iconName, keyBoxItem.iconPath);
        dispatcher.Dispatch("TopUI_Command_FlyEffect", flyEffectData);

        model.AddKeyBoxKeyNum(-1);
        view.ResetBtnConState(model);
    }

    void OnClick_AddAdKey()
    {
        OnClick_AddAdKey_Succ();//暂时不需要广告 直接给

    }

    void OnClick_AddAdKey_Succ()
    {
        // Each call grants three keys and uses up one of the view's ad chances, which ShowVisible
        // resets to 2.
        view.AdTimesLeft--;
        model.AddKeyBoxKeyNum(3);

        view.ResetBtnConState(model);
    }
    void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }
}
