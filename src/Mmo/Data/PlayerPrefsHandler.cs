/*
 * Persists each keyspace as one JSON array in Unity PlayerPrefs, using the keyspace as the key.
 * Before a read, it decodes the stored string into a List of the domain type and hands it to the
 * store through SetAll. After a write, it serializes every value from GetAll and writes the string
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Mmo.Data
{
    public class PlayerPrefsHandler : IKeyValueOperationListener
    {
        private static readonly String TAG = typeof(PlayerPrefsHandler).Name;

        public void OnBeforeRead(string keySpace, Type domainType, IKeyValueStore operations)
        {

            // A List<domainType> is built through reflection so LitJson can deserialize into the
            // concrete element type.
            Type t = typeof(List<>);
            Type constructed = t.MakeGenericType(domainType);
            IList result = (IList)Activator.CreateInstance(constructed);
            try
            {

                string values = PlayerPrefs.GetString(keySpace);

                // A missing or blank string leaves result empty, so SetAll receives an empty list.
                if (!string.IsNullOrWhiteSpace(values))
                {
                    IList _list = (IList)JsonMapper.ToObject(values, constructed);
                    foreach (object obj in _list)
                    {
                        result.Add(obj);
                    }
                    Debug.Log(string.Format("[{0}] load keySpace:{1} domainType:{2} storeValue:{3} count:{4}", TAG, keySpace, domainType, values, _list.Count));
                } else
                {

                    Debug.Log(string.Format("[{0}] load keySpace:{1} domainType:{2} storeValue {3} Empty.", TAG, keySpace, domainType, values));

                }


            }
            catch (Exception e)
            {
                // A read failure is logged and not rethrown, so the store still receives result as
                // built so far, which is empty if decoding failed.
                Debug.LogError(string.Format("[{0}] Load Error keySpace:{1} domainType:{2}",TAG, keySpace, domainType));
                Debug.LogException(e);
            }

            operations.SetAll(result);

        }

        public void OnAfterWrite(string keySpace, Type domainType, IKeyValueStore operations)
        {

            try
            {

                // GetAll returns all values in the store, so the saved array holds every entity in
                // it, whatever its domain type.
                IList list = CollectionUtils.ToList(operations.GetAll());

                string encodedData = JsonMapper.ToJson(list);

                PlayerPrefs.SetString(keySpace, encodedData);

                Debug.Log(string.Format("[{0}] save keySpace:{1}, count:{2}, encodedData:{3}", TAG, keySpace, list.Count, encodedData));

            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("[{0}] save Error keySpace:{1} domainType:{2}", TAG, keySpace, domainType));
                Debug.LogException(e);
                // Unlike a read, a failed save is rethrown to the caller after logging.
                throw;
            }
        }

    }

}
