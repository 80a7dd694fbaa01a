/*
 * Relays panel events to the shared ActivitySignalManager view signals, with each method
 * dispatching one parameterless signal.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.Activity
{
    public class OneDrawPlayPai : MonoBehaviour
    {
        /// <summary>
        /// 播放问号动画
        /// </summary>
        public void PlayWenHao()
        {
            // The signal name differs from the method name: PlayWenHao sends OneDrawPlayPaiSignal.
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.OneDrawPlayPaiSignal.Dispatch();
        }


        public void SetPai()
        {
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.OneDrawSetPaiSignal.Dispatch();
        }


        /// <summary>
        /// 开牌
        /// </summary>
        public void Open()
        {
            Singleton<ActivitySignalManager>.Instance.ViewSignalManager.OneDrawOpenPaiSignal.Dispatch();
        }
    }
}
