/*
 * Mediates the full-level coin popup. On registration it initializes the view, routes the view's
 * two button events to handlers, and stores the view in the shared model's UI dictionary under
 * UIName.FullLevelNowCoinUI. The get button only dispatches a top-bar tip event, and the continue
 * button hides the view.
 */
using UnityEngine;
using DG.Tweening;
using strange.extensions.mediation.impl;

public class BoxFullLevelNowCoinUIMediator : EventMediator
    {
        [Inject]
        public BoxFullLevelNowCoinUIView view { get; set; }

        /// <summary>
        /// 注册整个类 
        /// </summary>
        public override void OnRegister()
        {
            view.Init();
            view.dispatcher.AddListener(BoxFullLevelNowCoinUIView.Event_OnClickGetBtn, OnClickGetBtn);
            view.dispatcher.AddListener(BoxFullLevelNowCoinUIView.Event_OnClickGoOnBtn, OnClickGoOnBtn);
            model.UI_View_Dic.Add(UIName.FullLevelNowCoinUI, view);
        
        }
        [Inject]
        public Model model { get; set; }



        // 控件事件
        private void OnClickGetBtn()
        {
            dispatcher.Dispatch("TopUI_Tips", "TopUI_TipsNoFullLevel");
            
        }
        private void OnClickGoOnBtn()
        {
            //隐藏
            view.ShowVisible(false);
            
        }


    }
