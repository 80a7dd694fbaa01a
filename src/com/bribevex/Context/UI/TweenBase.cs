/*
 * Times a tween. Playing, forward or reverse, starts a clock at zero, and Update adds each frame's
 * time. At TotalTime the clock stops and OnStop is called once.
 */
using System;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// A UI tween of TotalTime seconds: it runs its time and then calls OnStop.
    /// </summary>
    public class TweenBase : MonoBehaviour
    {
        public float TotalTime;

        public Action OnStop;

        /// <summary>
        /// -1 marks a stopped tween, and Update does nothing while the value is negative.
        /// </summary>
        private float _playedTime = -1;

        public void PerformActing()
        {
            _playedTime = 0;
        }

        public void PerformReverseActing()
        {
            _playedTime = 0;
        }

        public void StopActing()
        {
            _playedTime = -1;
        }

        protected virtual void Update()
        {
            if (_playedTime < 0)
            {
                return;
            }
            _playedTime += Time.deltaTime;
            // With a TotalTime of 0 or less, OnStop fires on the first Update after play.
            if (_playedTime >= TotalTime)
            {
                _playedTime = -1;
                if (null != OnStop)
                {
                    OnStop();
                }
            }
        }
    }
}
