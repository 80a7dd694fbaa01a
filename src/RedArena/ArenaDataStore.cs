/*
 * Keeps two arena values, a record id string and a date, in one object that is saved as JSON under
 * a single PlayerPrefs key. The object is loaded lazily on the first read or write, and every
 * property set rewrites the whole object to PlayerPrefs.
 */
using System;
using LitJson;
using UnityEngine;

namespace RedArena
{
    public class ArenaDataStore
    {
        private const string DataKey = "RedArena.ArenaDataStore";

        private ArenaDataProtos _source;

        public string lastNoticeRecordId
        {
            get
            {
                return source.f1;
            }
            set
            {
                SetField(() =>
                {
                    source.f1 = value;
                });
            }
        }

        public DateTime addTicketReadyTime
        {
            get
            {
                return source.f2;
            }
            set
            {
                SetField(() =>
                {
                    source.f2 = value;
                });
            }
        }


        private ArenaDataProtos source
        {
            get
            {
                if (_source == null)
                {
                    _source = LoadSource();
                }
                return _source;
            }
        }

        /// <summary>
        /// The setter goes through the source property, which loads _source if needed, so OnUpdate
        /// can serialize _source directly afterwards.
        /// </summary>
        private void SetField(Action setter)
        {
            setter();
            OnUpdate();
        }

        private void OnUpdate()
        {
            //保存到磁盘
            PlayerPrefs.SetString(DataKey, JsonMapper.ToJson(_source));
        }

        /// <summary>
        /// Any exception while reading or parsing, or a null result, falls back to a new instance
        /// whose date is DateTime.MinValue, so callers never get null.
        /// </summary>
        private ArenaDataProtos LoadSource()
        {
            ArenaDataProtos protos = null;
            try
            {
                protos = JsonMapper.ToObject<ArenaDataProtos>(PlayerPrefs.GetString(DataKey));
            }
            catch (Exception e)
            {
                protos = null;
            }
            if (protos == null)
            {
                protos = new ArenaDataProtos();
            }
            return protos;
        }

        private class ArenaDataProtos
        {
            public string f1 { get; set; }

            public DateTime f2 { get; set; } = DateTime.MinValue;
        }
    }
}
