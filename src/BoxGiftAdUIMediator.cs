/*
 * Connects the box-gift panel's view events to handlers that hide the panel, pass arena-scale
 * changes on, and send menu and ball events through the mediator's own dispatcher. OnRegister
 * initialises the view, stores it in model.UI_View_Dic under UIName.RedGiftAdUI, and subscribes
 * the handlers. Giving up first updates a counter kept on the GameSignalManager singleton. It then
 * either flies the panel into the menu's wait-to-take icon or closes it and asks for a ball to
 * open. The handlers read model.redGiftState and its two token strings.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using DG.Tweening;
using RedArena;
public class BoxGiftAdUIMediator : EventMediator
{
    [Inject]
    public BoxGiftAdUIView view { get; set; }

    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        model.UI_View_Dic.Add(UIName.RedGiftAdUI, view);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnClickCloseBtn, OnClickCloseBtn);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnClickPlayOpenBtn, OnClickPlayOpenBtn);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_CheckOpenState, CheckOpenState);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_OnGiveUpBtn, OnGiveUpBtn);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_CheckAgain, CheckAgain);
        // The no-ad close event uses the same handler as a finished ad: the panel hides and the
        // open-ball event goes out with no data.
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_NOAD_OnClickCloseBtn, OpenPlayAdComplete);
        view.dispatcher.AddListener(BoxGiftAdUIView.Event_BoxGiftSetArenaState, SetArenaState);


    }

    void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }

    void SetArenaState(IEvent ie)
    {
        // The view sends 0 when the panel is shown and 1 when the player gives up; the cast needs
        // an int payload.
        dispatcher.Dispatch(ArenaEventType.SetArenaScale, (int)ie.data);
    }
    void OnGiveUpBtn()
    {
       // Give-up counting runs only while game option 1406 is greater than zero.
       if (GameDefManager.INSTANCE.GetGameOptionInt(1406)> 0)
        {
            GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur += 1;


            // The counter is reset only when the platform's flag allows it. With a threshold of 3,
            // the third give-up dispatches Clear_CreatBallNum and sets the counter to 0; if the
            // flag is off, the counter keeps rising and every later give-up comes back here.
            if (GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur >= GameSignalManager.getInstance().Box_GiveUp_Controller_Times)
            {

                Debug.Log("测试————————————————————————————插屏播放");
                // On platforms other than iPhone and Android, neither branch runs and the counter
                // is not reset.
                if(Application.platform== RuntimePlatform.IPhonePlayer)
                {
                    if (GameSignalManager.getInstance().isCanShow_box_InsertAd_ios)
                    {
                        dispatcher.Dispatch("Clear_CreatBallNum");
                        GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur = 0;
                    }


                }
                else if(Application.platform== RuntimePlatform.Android)
                {
                    if (GameSignalManager.getInstance().isCanShow_box_InsertAd_android)
                    {
                       dispatcher.Dispatch("Clear_CreatBallNum");
                        GameSignalManager.getInstance().Box_GiveUp_Controller_Times_Cur = 0;
                    }

                }

            }

        }


        if (GameSignalManager.getInstance().isShowWaitToTake)
        {
            ShowReadyToGetRedGiftDG();
        }
        else
        {
            view.ShowVisible(false);
            dispatcher.Dispatch("UIController_Send_Ball_openBall", 1);
            // The stay-time token is cleared before the menu is told that receive info has come
            // back.
            model.redGiftToke_StayTime = "";
            dispatcher.Dispatch("Menu_RedGiftReceiveInfoBack");
        }
    }

    /// <summary>
    /// Picks the token that matches the current gift state, sends it to the menu, then animates the
    /// panel's centre toward the menu icon and hides the panel when the animation ends. The view's
    /// ResetAllChild undoes these sibling, colour, position and scale changes the next time the
    /// panel is shown.
    /// </summary>
    internal void ShowReadyToGetRedGiftDG()
    {
        string giftToken = "";
        if (model.redGiftState == RedGiftState.RemoveBall)
        {
            giftToken = model.redGiftToke_RemoveBall;
        }
        else
        {
            giftToken = model.redGiftToke_StayTime;
        }
        dispatcher.Dispatch("Menu_WaitTakeRedGiftWaitTime");
        dispatcher.Dispatch("Menu_WaitTakeRedGiftIconToken", giftToken);
        // giftToken already holds its value, so clearing the model field here does not change what
        // was dispatched.
        model.redGiftToke_StayTime = "";
        dispatcher.Dispatch("Menu_RedGiftReceiveInfoBack");

        // The overlay becomes the last sibling, so it draws above the panel, and turns fully
        // transparent while the centre flies away.
        Transform ctDgTrans = transform.Find("OverClickBackBtn");
        ctDgTrans.SetAsLastSibling();
        ctDgTrans.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        Transform trans = transform.Find("ScreenAdaption_RedGiftUI_Center");
        Vector3 topos = MenuView.BIBTrans;
        // A zero vector means no icon position is known, so fixed coordinates are used instead.
        if (topos == Vector3.zero)
        {
            topos = new Vector3(-289f, 570f);
        }
        // Moves in world space but keeps the panel's own z, so only x and y change.
        trans.DOMove(new Vector3(topos.x, topos.y, transform.position.z), 0.6f);
        // The panel hides and the menu icon appears only after the 0.6 s shrink finishes.
        trans.DOScale(Vector3.zero, 0.6f).OnComplete(() =>
        {
            view.ShowVisible(false);
            dispatcher.Dispatch("Menu_ShowWaitTakeRedGiftIcon", true);
        });

    }

    void OnClickPlayOpenBtn()
    {
        // Both gift states take the same path; any other state makes the click do nothing.
        if (model.redGiftState == RedGiftState.RemoveBall)
        {
            OpenPlayAdComplete();
        }
        else if (model.redGiftState == RedGiftState.StayTime)
        {
            OpenPlayAdComplete();
        }        
    }

    void OpenPlayAdComplete()
    {
        view.ShowVisible(false);
        // Sends no data, unlike the give-up close path, which passes 1.
        dispatcher.Dispatch("UIController_Send_Ball_openBall");
    }

    void CheckOpenState()
    {
        view.ShowState(true, model);
    }

    void CheckAgain()
    {
        dispatcher.Dispatch("Menu_CheckAgain_flyRedGift");
    }
}
