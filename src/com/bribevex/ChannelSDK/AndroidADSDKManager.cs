/*
 * Routes ad requests to the native Android bridge and turns its asynchronous answers back into C#
 * callbacks. Calls that expect an outcome keep a success/fail pair per api name. The native answer
 * arrives on OnADCallBack, which strips the Return suffix to find the api and runs one of the kept
 * actions. Ready checks instead read the bridge's string return at once.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.ChannelSDK
{
    /// <summary>
    /// The ad SDK of the Android build. Each call goes to the native bridge; an answer that has an
    /// outcome comes back as UnitySendMessage(CallBackObjectName, "OnADCallBack", {action: api + "Return",
    /// result: 0 ok / other failed}) and runs the actions kept for that api.
    /// </summary>
    public class AndroidADSDKManager : MonoBehaviour, IADSDKManager
    {
        /// <summary>
        /// The GameObject must carry this exact name, since the native side addresses its messages
        /// by object name.
        /// </summary>
        public const string CallBackObjectName = "AndroidADSDKManager";

        private static AndroidADSDKManager _instance;

        /// <summary>
        /// Each value pairs the success action (Key) with the failure action (Value); either may be
        /// null.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<Action, Action>> _pending = new Dictionary<string, KeyValuePair<Action, Action>>();

        /// <summary>
        /// Made on first use, on its own object that the native side sends its answers to.
        /// </summary>
        public static AndroidADSDKManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject(CallBackObjectName);
                    // Surviving scene loads keeps the answer target alive while native answers can
                    // still arrive.
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<AndroidADSDKManager>();
                }
                return _instance;
            }
        }

        private void Call(string api, Action success = null, Action fail = null, string args = "{}")
        {
            // A newer call of the same api replaces the actions of an unanswered one.
            _pending[api] = new KeyValuePair<Action, Action>(success, fail);
            // The entry is stored before the bridge call so that an immediate failure can find it.
            // A null return, as off Android or after an exception, runs the failure action
            // straight away.
            if (AllSDKManager.CallSDK(api, args) == null)
            {
                OnAnswer(api, false);
            }
        }

        private bool Ask(string api)
        {
            // Only the exact string "true" counts as ready; null off Android, or any other reply,
            // gives false.
            return AllSDKManager.CallSDK(api, "{}") == "true";
        }

        private void OnAnswer(string api, bool success)
        {
            KeyValuePair<Action, Action> actions;
            if (!_pending.TryGetValue(api, out actions))
            {
                return;
            }
            // Removing the entry before invoking means a later or repeated answer for the same api
            // finds nothing and is ignored, so each kept action runs at most once.
            _pending.Remove(api);
            var action = success ? actions.Key : actions.Value;
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// UnitySendMessage target of the native ad SDK.
        /// </summary>
        public void OnADCallBack(string json)
        {
            LogManager.Log("OnADCallBack " + json);
            var d = JsonUtility.FromJson<SDKData>(json);
            if (d.action != null && d.action.EndsWith("Return"))
            {
                // For example, action "showVideoReturn" with result 0 runs the showVideo success
                // action, and any nonzero result runs its failure action. Actions without the
                // suffix are only logged.
                OnAnswer(d.action.Substring(0, d.action.Length - "Return".Length), d.result == 0);
            }
        }

        public void InitSDK() { Call("initAd"); }
        public void loadVideo() { Call("loadVideo"); }
        public void showVideo(Action successfunc, Action failfunc) { Call("showVideo", successfunc, failfunc); }
        public bool isVideoReady() { return Ask("isVideoReady"); }
        public void cleanVideoAD() { Call("cleanVideoAD"); }
        public void loadBannerAd() { Call("loadBannerAd"); }
        public void showBannerAdRect() { Call("showBannerAdRect"); }
        public void showBannerAd() { Call("showBannerAd"); }
        public void removeBannerAd() { Call("removeBannerAd"); }
        public void hideBannerAd() { Call("hideBannerAd"); }
        public void reshowBannerAd() { Call("reshowBannerAd"); }
        public bool readyBannerAd() { return Ask("readyBannerAd"); }
        public void loadInterstitialAd(Action loadsuccess) { Call("loadInterstitialAd", loadsuccess); }
        public void showInterstitialAd(Action showsuccess) { Call("showInterstitialAd", showsuccess); }
        public bool readyInterstitialAd() { return Ask("readyInterstitialAd"); }
        public void loadInterstitialPicAd(Action loadsuccess) { Call("loadInterstitialPicAd", loadsuccess); }
        public void showInterstitialPicAd(Action showsuccess) { Call("showInterstitialPicAd", showsuccess); }
        public bool readyInterstitialPicAd() { return Ask("readyInterstitialPicAd"); }
        public void loadNative() { Call("loadNative"); }
        public void loadNative(Action loadsuccess) { Call("loadNative", loadsuccess); }
        public void showNative() { Call("showNative"); }
        /// <summary>
        /// The offset goes as a string value in the JSON arguments, so posy 120 becomes
        /// {"posy":"120"}.
        /// </summary>
        public void showNative(int posy) { Call("showNative", null, null, AllSDKManager.Args("posy", posy.ToString())); }
        public void showNativeDown() { Call("showNativeDown"); }
        public void showNativeTop() { Call("showNativeTop"); }
        public void showNativeMiddle() { Call("showNativeMiddle"); }
        public bool readyNative() { return Ask("readyNative"); }
        public void cleanNative() { Call("cleanNative"); }
    }
}
