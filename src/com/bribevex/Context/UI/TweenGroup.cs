/*
 * Drives every TweenBase under this object as one group, inactive ones included. It starts or
 * stops them all at once and reports the longest run time.
 */
using System;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Plays the tweens under it together, as one UIActorGroupType group of a view.
    /// </summary>
    public class TweenGroup : MonoBehaviour
    {
        public UIActorGroupType UiActorGroupType;

        public float TimeInSeconds
        {
            get
            {
                // Starting from 0, an empty group, or one whose tweens all have a TotalTime of 0
                // or less, reports 0 seconds.
                float time = 0;
                foreach (TweenBase tween in GetComponentsInChildren<TweenBase>(true))
                {
                    time = Math.Max(time, tween.TotalTime);
                }
                return time;
            }
        }

        public void Play(bool isReverse)
        {
            // The child tweens are looked up on each call, so tweens added or removed since the
            // last call are covered.
            foreach (TweenBase tween in GetComponentsInChildren<TweenBase>(true))
            {
                if (isReverse)
                {
                    tween.PerformReverseActing();
                }
                else
                {
                    tween.PerformActing();
                }
            }
        }

        public void StopPlay()
        {
            foreach (TweenBase tween in GetComponentsInChildren<TweenBase>(true))
            {
                tween.StopActing();
            }
        }
    }
}
