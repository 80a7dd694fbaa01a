using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Config tables and settings. A table TableTemplateX is read from Resources/Table/X on first
    /// use and kept; Load() reads the configs and the text dictionary up front.
    /// </summary>
    public class DataManager
    {
        private class Table<T> where T : TableTemplateBase
        {
            public readonly List<T> Lines = new List<T>();
            public readonly Dictionary<int, T> ById = new Dictionary<int, T>();
        }

        private readonly Dictionary<Type, object> _tables = new Dictionary<Type, object>();
        private ConfigManager _configManager;
        private TextDict _textDict;

        public ConfigManager ConfigManager => _configManager ?? (_configManager = new ConfigManager());

        public TextDict TextDict => _textDict ?? (_textDict = new TextDict());

        public void Load()
        {
            _configManager = new ConfigManager();
            _textDict = new TextDict();
            _tables.Clear();
        }

        /// <summary>
        /// Null when no row has that TemplateId.
        /// </summary>
        public T GetTableData<T>(int id) where T : TableTemplateBase
        {
            GetTableInternal<T>().ById.TryGetValue(id, out T row);
            return row;
        }

        /// <summary>
        /// By 0-based position in the file; null when out of range.
        /// </summary>
        public T GetTableDataByLine<T>(int line) where T : TableTemplateBase
        {
            List<T> lines = GetTableInternal<T>().Lines;
            return line >= 0 && line < lines.Count ? lines[line] : null;
        }

        /// <summary>
        /// Rows by TemplateId, enumerated in file order.
        /// </summary>
        public Dictionary<int, T> GetTable<T>() where T : TableTemplateBase
        {
            return GetTableInternal<T>().ById;
        }

        public int GetTableRowCount<T>() where T : TableTemplateBase
        {
            return GetTableInternal<T>().Lines.Count;
        }

        /// <summary>
        /// Visits rows in file order; with a match, only the rows it accepts.
        /// </summary>
        public void TableTemplatesForeach<T>(Action<T> action, Predicate<T> match = null) where T : TableTemplateBase
        {
            foreach (T row in GetTableInternal<T>().Lines)
            {
                if (match == null || match(row))
                {
                    action(row);
                }
            }
        }

        private Table<T> GetTableInternal<T>() where T : TableTemplateBase
        {
            if (_tables.TryGetValue(typeof(T), out object loaded))
            {
                return (Table<T>)loaded;
            }
            var table = new Table<T>();
            string text = JsonData.ReadText("Table/" + typeof(T).Name.Replace("TableTemplate", ""));
            if (text != null)
            {
                var serializer = new JsonTableSerializer(text);
                for (int line = 0; line < serializer.LineCount; line++)
                {
                    var row = (T)Activator.CreateInstance(typeof(T), line);
                    row.MapData(serializer);
                    table.Lines.Add(row);
                    table.ById[row.TemplateId] = row;
                }
            }
            _tables[typeof(T)] = table;
            return table;
        }
    }
}
