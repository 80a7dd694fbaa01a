/*
 * FindAll always returns null. LoadStoreData loads a TextAsset from Resources at the given
 * location, returns when none is found, and parses its text with LitJson's JsonMapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Mmo.Data
{
    public class JsonFileAdapter
    {


        public IEnumerable FindAll(System.Type domainType, string location, string keySpace)
        {
            return null;
        }

        private void LoadStoreData(string resourceLocation)
        {

            TextAsset ta = Resources.Load<TextAsset>(resourceLocation);

            if (ta == null)
            {
                return;
            }
            JsonMapper.ToObject(ta.text);
        }
    }
}
