/*
 * Holds shared, mutable game-wide settings and a set of typed signals behind one lazily created
 * instance. Most tunable values sit beside a string ID field. Other code reads and writes the
 * public fields directly. The signals carry string, message or UI command payloads between
 * publishers and listeners.
 */
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl; // EventView
using UnityEngine;
using DG.Tweening;
using com.bribevex.Common;

    public class  GameSignalManager : Signal <GameSignalManager>
    {

        /// <summary>
        /// Filled on the first call to getInstance; code that reads this field directly before then
        /// sees null.
        /// </summary>
        public static GameSignalManager instance ;
        public bool isIosShowBox = false;
        public bool isCanShow_Level_InsertAd_ios=false;
        public bool isCanShow_box_InsertAd_ios=false;
        public bool isCanShow_Level_InsertAd_android=false;
        public bool isCanShow_box_InsertAd_android=false;
        public bool isShowWaitToTake = false;

        public int IsBoxFirstAd = 1;
        public string BoxFirstAd_ID_AND = "1601";
        public string BoxFirstAd_ID_IOS = "1602";

        public int RedGiftReportNumber = 5;
        public string RedGiftReportNumber_ID = "8001";

        public int IsOpenFlyRed = 1;
        public string IsOpenFlyRed_ID = "8002";

        public string IosShowBox_Id = "7001";
        public string InsertAd_id_level_ios = "21405";
        public string InsertAd_id_box_ios = "21406";
        public string InsertAd_id_level_android = "11405";
        public string InsertAd_id_box_android = "11406";

        public string WaitToTakeRedGiftIconState_all = "8003";

        public int ShowWaitTimeLimit = 20;
        public int Level_Insert_Controller_Times = 99999;
        public string Level_Insert_Controller_Times_ID = "7002";

        /// <summary>
        /// Running counters that sit next to the limits above; they start at zero, and nothing in
        /// this class changes them.
        /// </summary>
        public int Level_Insert_Controller_Times_Cur = 0;

        public int Box_GiveUp_Controller_Times = 99999;
        public string Box_GiveUp_Controller_Times_ID = "7003";
        public int Box_GiveUp_Controller_Times_Cur = 0;

        public bool isChackRedReport;

        /// <summary>
        /// Creates the instance with new on the first call and returns that same object afterwards,
        /// so every caller shares one set of flags, counters and signals.
        /// </summary>
        public static GameSignalManager getInstance()
        {
            if (instance == null)
            {
                instance = new GameSignalManager();
            }
            return instance;
        }
    public readonly Signal<string> scoreChangedSignal = new Signal<string>();
    public readonly Signal<MessageData> CG_WebServiceSignal = new Signal<MessageData>();
    public readonly Signal<MessageData> GC_WebServiceSignal = new Signal<MessageData>();
    public readonly Signal<UICommandData> UI_Signal = new Signal<UICommandData>();
    public readonly Signal<string> Data_Singnal = new Signal<string>();
}
