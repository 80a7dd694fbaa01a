/*
 * Registers the tips view under TipsUI and turns every TopUI_Tips event into a floating tip. The
 * event data is used as the message key, and it becomes null when it is not a string.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class TipsUIMediator : EventMediator
{
    [Inject]
    public TipsUIView view { get; set; }
    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        model.UI_View_Dic.Add(UIName.TipsUI, view);

        dispatcher.AddListener("TopUI_Tips", Tips);//文字提示
    }

    void Tips(IEvent evt)
    {
        view.Tips(evt.data as string);
    }
}
