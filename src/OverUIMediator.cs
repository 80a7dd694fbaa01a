/*
 * Mediates the game-over panel: on registration it initializes the view, maps its string events to
 * handlers and stores the view in the model under UIName.OverUI. Most handlers hide the view and
 * dispatch a follow-up event to return to the menu, restart or continue. Show feeds score data in,
 * and Event_ChoiceUIState picks layout 2 or 1 from the model's game-over flag.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using com.bribevex.Common;
using UnityEngine.EventSystems;

public class OverUIMediator : EventMediator
{
    [Inject]
    public OverUIView view { get; set; }
    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.init();
        view.dispatcher.AddListener("BackToMenu", onViewClicked);
        view.dispatcher.AddListener("ADPLAYMenu", onViewADClicked);
        view.dispatcher.AddListener("RESTMenu", onViewRestClicked);
        view.dispatcher.AddListener("Show", onSHow);
        view.dispatcher.AddListener("Event_OnClickCloseBtn", OnClickCloseBtn);
        view.dispatcher.AddListener("Event_ChoiceUIState", Event_ChoiceUIState);
        this.model.UI_View_Dic.Add(UIName.OverUI, view);

    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener("BackToMenu", onViewClicked);
        Debug.Log("Mediator OnRemove");

    }

    void onSHow()
    {
        // Both checks run before the cast; when myEat or its wallet is null, -999 is passed as the
        // amount.
        if (model.myEat != null&&model.myEat.wallet != null)
        {
            view.ShowcurNum(model.GetScore(""), model.GetHighestScore(""), (float)model.myEat.wallet.moreXWithdrawalAmount);
        }
        else
        {
            view.ShowcurNum(model.GetScore(""), model.GetHighestScore(""), -999);
        }
    }


    void onViewClicked()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("OverUI_OverToOtherScreen", new UICommandData(UIName.MenuUI, true));
    }
    /// <summary>
    /// Continues the game directly through AdPlayerComplete; no ad result is awaited here.
    /// </summary>
    void onViewADClicked()
    {
        AdPlayerComplete();
    }
    void onViewRestClicked()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("OverUI_RestGame");
    }

    void AdPlayerComplete()
    {
        view.ShowVisible(false);
        dispatcher.Dispatch("OverUI_ContinueGame");
    }
    private void OnClickCloseBtn()
    {
        view.ShowVisible(false);
    }

    void Event_ChoiceUIState()
    {
        if (model.isGameOverToOverUI)
        {
            view.ShowUI(2);


        }
        else
        {
            view.ShowUI(1);
        }
    }






}
