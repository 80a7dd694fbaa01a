/*
 * Links the top bar view to the Model. After Init and registering under GlobalUI, it listens for
 * coin updates, fly effects and show/hide events. It then shows the model's current coin count and
 * dispatches TopUI_Command.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class TopUIMediator : EventMediator
{
    [Inject]
    public TopUIView view { get; set; }
    [Inject]
    public Model model { get; set; }

    public override void OnRegister()
    {
        view.Init();
        model.UI_View_Dic.Add(UIName.GlobalUI, view);

        dispatcher.AddListener("TopUI_UpdateCoinNum", UpdateCoinText);
        dispatcher.AddListener("TopUI_FlyEffect", FlyEffect);
        dispatcher.AddListener("SetRightUpCount_State", SetState);

        view.UpdateCoinNum(model.GetCoin(""));
        dispatcher.Dispatch("TopUI_Command");
    }

    void UpdateCoinText(IEvent evt)
    {
        view.UpdateCoinNum((int)evt.data);
    }

    void SetState(IEvent ie)
    {
        // The int becomes a uniform scale, so 1 shows the bar and 0 collapses it. The payload must
        // be a boxed int.
        int showInt = (int)ie.data;
        view.transform.localScale = new Vector3(showInt, showInt, showInt);
    }

    void FlyEffect(IEvent evt)
    {
        FlyEffectData data = evt.data as FlyEffectData;
        view.FlyEffect(data.Num, data.StartPos, data.StartPosType, data.PosY, data.LoadImgName, data.LoadPath, data.Scale, data.endCallBack);
    }
}
