/*
 * Builds the full-level coin popup's controls. Init finds the coin text and two button objects
 * under the centered container, adds Button components wired to private handlers, and fills the
 * coin text's argument. Each click becomes a string event on the injected dispatcher, which the
 * mediator listens to.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;
using com.bribevex.Common;
using strange.extensions.mediation.impl;

public class BoxFullLevelNowCoinUIView: View
{
        [Inject]
        public IEventDispatcher dispatcher { get; set; }



        internal const string Event_OnClickGetBtn = "Event_OnClickGetBtn";
        internal const string Event_OnClickGoOnBtn = "Event_OnClickGoOnBtn";

        private GameObject NowCoinUIText;
        private GameObject GetBtnObj;
        private GameObject GoOnBtObjn;

        internal void Init()
        {
            
            NowCoinUIText = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("NowCoinText").gameObject;
            GetBtnObj = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("GetBtn").gameObject;
            GoOnBtObjn = gameObject.transform.Find("ScreenAdaption_FullLevelNowCoinUI_Center").Find("GoOnBtn").gameObject;
            Button m_GetBtn = GetBtnObj.AddComponent<Button>();
            m_GetBtn.onClick.AddListener(OnClickGetBtn);
            Button m_GoOnBtn = GoOnBtObjn.AddComponent<Button>();
            m_GoOnBtn.onClick.AddListener(OnClickGoOnBtn);

        // The coin text's message arguments are set to the fixed string "1000". SetParams
        // re-renders the displayed text at once.
        NowCoinUIText.GetComponent<I18nedText>().SetParams("1000");
             

     
        }


        private void OnClickGetBtn()
        {
            dispatcher.Dispatch(Event_OnClickGetBtn);
        }

        private void OnClickGoOnBtn()
        {
            dispatcher.Dispatch(Event_OnClickGoOnBtn);
        }



  
    


}
