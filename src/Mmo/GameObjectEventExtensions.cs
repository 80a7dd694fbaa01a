/*
 * Extension methods that attach and detach Unity UI event callbacks on a GameObject through its
 * EventTrigger. AddListener adds an EventTrigger when none exists and reuses an existing entry for
 * the event type, so several listeners for one type share one entry. RemoveListener only acts when
 * both the trigger and a matching entry already exist.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Mmo
{
    public static class GameObjectEventExtensions
    {
        /// <summary>
        /// 增加事件监听
        /// </summary>
        ///<param name="eventTriggerType">事件类型</param>
        ///<param name="listener">事件监听方法</param>
        /// <returns></returns>
        public static void AddListener(this GameObject obj, EventTriggerType eventTriggerType,
            UnityAction<BaseEventData> listener)
        {
            // 当前对象挂载EventTrigger
            EventTrigger mEventTrigger = obj.GetComponent<EventTrigger>();
            if (mEventTrigger == null)
                mEventTrigger = obj.AddComponent<EventTrigger>();
            // 当前监听类型对象
            var triggers = mEventTrigger.triggers;
            if (triggers == null)
                triggers = new System.Collections.Generic.List<EventTrigger.Entry>();
            // A fresh entry is made up front and is dropped if the loop finds an existing entry
            // for this type.
            EventTrigger.Entry myEventTriggerType = new EventTrigger.Entry();
            // 是否已经加入事件监听列表
            var add = false;
            // The loop does not stop at a match, so if the list holds several entries for this
            // type, the last one receives the listener.
            for (int i = 0; i < triggers.Count; i++)
            {
                if (triggers[i].eventID == eventTriggerType)
                {
                    myEventTriggerType = triggers[i];
                    add = true;
                }
            }

            // 加起监听
            myEventTriggerType.callback.AddListener(listener);
            // 是否已经加入事件监听列表
            if (!add)
                mEventTrigger.triggers.Add(myEventTriggerType);
        }


        /// <summary>
        /// 删除事件监听
        /// </summary>
        ///<param name="obj">监听对象</param>
        ///<param name="eventTriggerType">事件类型</param>
        ///<param name="listener">事件监听方法</param>
        public static void RemoveListener(this GameObject obj, EventTriggerType eventTriggerType,
            UnityAction<BaseEventData> listener)
        {
            // 当前对象挂载EventTrigger
            EventTrigger mEventTrigger = obj.GetComponent<EventTrigger>();
            // With no trigger or no entry list nothing is registered, so it returns without adding
            // a component.
            if (mEventTrigger == null) return;
            // 当前监听类型对象
            var triggers = mEventTrigger.triggers;
            if (triggers == null) return;
            EventTrigger.Entry myEventTriggerType = null;
            // The loop stops at the first entry for the type, so listeners held by a later entry
            // of the same type are not removed here.
            for (int i = 0; i < triggers.Count; i++)
            {
                if (triggers[i].eventID == eventTriggerType)
                {
                    myEventTriggerType = triggers[i];
                    break;
                }
            }

            if (myEventTriggerType != null)
            {
                // 删除该监听
                myEventTriggerType.callback.RemoveListener(listener);
            }
        }
    }
}
