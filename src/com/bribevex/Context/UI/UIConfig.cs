/*
 * Holds the serializable table of per-UI settings, keyed by name string, with add, remove, lookup,
 * early-exit iteration and a consistency check over it. Each UIData row stores raw strings and
 * exposes typed enum views that are parsed again on every read. Add keys a row by its parsed Id,
 * while Check reports any key that does not equal the row's UIName exactly.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;
using UnityEngine;
using UnityEngine.Serialization;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    [Serializable]
    public class UIConfig: JsonData
    {
        [Serializable]
        public class UIDataSerializableDictionary : QuickSerializableSortedDictionary<string, UIData> { }

        /// <summary>
        /// The only state here; Unity serializes it because of SerializeField, and every member
        /// below reads or changes it.
        /// </summary>
        [SerializeField]
        private UIDataSerializableDictionary _values = new UIDataSerializableDictionary();

        public enum CacheType
        {
            Cache0  = 0,
            Cache1  = 1,
            Cache30 = 30,
            Cache999 = 999
        }

        public enum CameraFieldOfView
        {
            TelePhoto   = 10,
            WideAngle   = 45,
        }
        
        [Serializable]
        public class UIData
        {
            /// <summary>
            /// Not cached: every access parses UIName again, passing
            /// TypeUtils.GetEnumInvalid&lt;Name&gt;() as the second argument.
            /// </summary>
            public UIDefine.Name Id => StringUtils.ToEnum<UIDefine.Name>(UIName, TypeUtils.GetEnumInvalid<UIDefine.Name>());

            public UIDefine.OpenType Type => StringUtils.ToEnum<UIDefine.OpenType>(OpenOptionString, TypeUtils.GetEnumInvalid<UIDefine.OpenType>());

            public string UIName;

            public float AutoHideTime;

            public string OpenOptionString;

            public string PrefabPath;

            public bool IsSortingLayerTypeCustom;

            public SortingLayerType SortingLayerType => StringUtils.ToEnum<SortingLayerType>(SortingLayerTypeString, TypeUtils.GetEnumInvalid<SortingLayerType>());

            public string SortingLayerTypeString;

            /// <summary>
            /// Unlike Id and Type, this and CacheType pass real enum members as the second
            /// argument, WideAngle and Cache0.
            /// </summary>
            public CameraFieldOfView UI3DCameraFieldOfView => StringUtils.ToEnum<CameraFieldOfView>(UI3DCameraFieldOfViewString, CameraFieldOfView.WideAngle);

            public string UI3DCameraFieldOfViewString;

            public CacheType CacheType => StringUtils.ToEnum<CacheType>(CacheTypeString, CacheType.Cache0);

            public string CacheTypeString;

            public long ExtraCacheTime;
            public const long ExtraCacheTimePerOpen = 30;
            
            /// <summary>
            /// 是否清理掉自己 
            /// </summary>
            public bool IsRecyleImmediatelyOnChangeScene;
        }

        public int Count => _values.Count;

        public void Add(UIData value)
        {
            // The key is the enum name from the parsed Id, not the UIName string itself.
            _values.Add(value.Id.ToString(), value);
        }

        public void Remove(UIDefine.Name id)
        {
            _values.Remove(id.ToString());
        }
        
        public void Remove(string idString)
        {
            _values.Remove(idString);
        }

        /// <summary>
        /// Stops at the first pair for which doAction returns false.
        /// </summary>
        public void Foreach(Func<string, UIData,bool> doAction)
        {
            foreach(var pair in _values)
            {
                if (!doAction(pair.Key, pair.Value))
                {
                    break;
                }
            }
        }

        public UIData Find(UIDefine.Name id)
        {
            // On a miss, logs the id and returns null, so callers must check for null.
            if (!_values.TryGetValue(id.ToString(), out var node))
            {
                LogManager.LogError("找不到配置" ,id);
                return null;
            }

            return node;
        }

        public void Check()
        {
            foreach(var pair in _values)
            {
                // The combined case is tested first, so the later branches that read
                // pair.Value.UIName or pair.Key only run when that part is present.
                if (string.IsNullOrEmpty(pair.Key) && pair.Value == null)
                {
                    LogManager.LogError("Null == Key && Null == Value");
                }
                else if (string.IsNullOrEmpty(pair.Key))
                {
                    LogManager.LogError("Null == Key : ", pair.Value.UIName);
                }
                else if (pair.Value == null)
                {
                    LogManager.LogError("Null == Value : ", pair.Key);
                }
                else if (String.Compare(pair.Key, pair.Value.UIName, StringComparison.Ordinal) != 0)
                {
                    // The comparison is ordinal, so a key that differs from UIName only in case is
                    // still reported.
                    LogManager.LogError("Key != Value : ", pair.Key, ", ", pair.Value.UIName);
                };
            }
        }
    }
}
