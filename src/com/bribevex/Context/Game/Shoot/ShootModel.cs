/*
 * Loads the number board from PlayerPrefs when the singleton is built and writes it back in
 * SaveData. The data goes through a serializable SaveState because JsonUtility does not serialize
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.Shoot
{
    /// <summary>
    /// The number board: the tiles of each column, the next tile to drop and the highest number
    /// merged. Saved in PlayerPrefs as JSON.
    /// </summary>
    public class ShootModel : Singleton<ShootModel>
    {
        private const string SaveKey = "ShootModel";

        [Serializable]
        public class ShootColumn
        {
            /// <summary>
            /// Holds a copy of the dictionary key, refreshed on each save so that a reload files
            /// the column under the same key.
            /// </summary>
            public int Column;
            public List<ShootData> Datas = new List<ShootData>();
        }

        [Serializable]
        private class SaveState
        {
            public int SourceNum;
            public int DestNum;
            public List<ShootColumn> Columns = new List<ShootColumn>();
        }

        public int SourceNum = 1;
        public int DestNum = 1;
        public readonly Dictionary<int, ShootColumn> ShootDataDictionary = new Dictionary<int, ShootColumn>();

        public ShootModel()
        {
            string json = PlayerPrefs.GetString(SaveKey, string.Empty);
            // With nothing saved, the board starts empty and both numbers stay at 1.
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            SaveState state = JsonUtility.FromJson<SaveState>(json);
            SourceNum = state.SourceNum;
            DestNum = state.DestNum;
            foreach (ShootColumn column in state.Columns)
            {
                // Columns are keyed by their stored Column; if two share one, the later one wins.
                ShootDataDictionary[column.Column] = column;
            }
        }

        public void SaveData()
        {
            SaveState state = new SaveState { SourceNum = SourceNum, DestNum = DestNum };
            foreach (KeyValuePair<int, ShootColumn> pair in ShootDataDictionary)
            {
                // For example, a column kept under key 3 is written with Column = 3, so the
                // constructor puts it back under 3.
                pair.Value.Column = pair.Key;
                state.Columns.Add(pair.Value);
            }
            PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(state));
        }
    }
}
