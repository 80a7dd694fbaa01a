/*
 * Mediates the level-up screen: it wires the view's back, tips-text and box-check events to model
 * and dispatcher calls and registers the view under its UI name. Returning to the menu also hides
 * an open red gift view and counts level exits toward an interstitial trigger.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

/// <summary>
/// 关卡界面中间人类
/// 
/// </summary>
/// 
public class LevelUpUIMediator : EventMediator
{

    [Inject]
    public LevelUpUIView view
    {
        get;
        set;
    }


    [Inject]
    public Model model
    {
        get;
        set;
    }

    public override void OnRegister()
    {
        //在mediator里调用view的方法
        view.init();

        //在mediator里监听view的事件
        view.dispatcher.AddListener("BackToMenu", onViewClicked);
        view.dispatcher.AddListener("Event_ReSetLevelTipsText", ReSetLevelTipsText);
        view.dispatcher.AddListener("Event_Check_Level_Box_Con_Visible", Check_Level_Box_Con_Visible);

        model.UI_View_Dic.Add(UIName.LevleUPUI, view);
    }

    public override void OnRemove()
    {
        //View的销毁通常就意味着场景的改变，它会自带一次Cleanup。
        //可以在下面手动移除监听，但会被自动调用。

        view.dispatcher.RemoveListener("BackToMenu", onViewClicked);

        UnityEngine.Debug.Log("Mediator OnRemove");
    }

    //监听view的事件
    void onViewClicked()
    {
        view.ShowVisible(false);
        hideRedGift();
        dispatcher.Dispatch("LevelUpUI_LevelUpToOtherScreen", new UICommandData(UIName.MenuUI, true));

        // Counting starts only past the level set by game option 1405.
        if (model.GetLevel() > GameDefManager.INSTANCE.GetGameOptionInt(1405))
        {
            GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur++;
            // When the counter reaches the limit but the platform flag is off, or on another
            // platform, the counter is not reset and keeps growing, so every later exit re-checks.
            if (GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur >= GameSignalManager.getInstance().Level_Insert_Controller_Times)
            {
                Debug.Log("测试————————————————————————————插屏播放");
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (GameSignalManager.getInstance().isCanShow_Level_InsertAd_ios)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur = 0;
                    }
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    if (GameSignalManager.getInstance().isCanShow_Level_InsertAd_android)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        GameSignalManager.getInstance().Level_Insert_Controller_Times_Cur = 0;
                    }
                }
            }
        }
    }

    void hideRedGift()
    {
        View view1;
        // TryGetValue leaves view1 null when no view is registered; Unity's bool conversion then
        // skips hiding, as it also does for a destroyed view.
        model.UI_View_Dic.TryGetValue(UIName.RedGiftAdUI, out view1);
        if (view1 && view1.gameObject.activeSelf)
        {
            view1.ShowVisible(false);
        }
    }

    void ReSetLevelTipsText()
    {
        view.ReSetLevelTipsText(model);
    }

    void Check_Level_Box_Con_Visible()
    {
        // Hides the red gift view before forwarding the check to other listeners.
        hideRedGift();
        dispatcher.Dispatch("Check_Level_Box_Con_Visible");
    }
}
