/*
 * Hands out the cells of a JSON table one at a time for MapData calls. NextCell keeps a row and
 * column cursor shared by Parse and SkipField, and ToValue turns the raw cell into the field's
 * type or the given default. A row's columns must be read in order; asking for a different row
 * restarts at its column 0.
 */
using System;
using System.Globalization;

namespace com.bribevex.Common
{
    /// <summary>
    /// Serves the cells of a table file {"rows": [[cell, ...], ...]} in order.
    /// </summary>
    public class JsonTableSerializer : ITableSerializer
    {
        private readonly LitJson.JsonData _rows;
        /// <summary>
        /// Starts at -1 so the first call, even for row 0, counts as a new row.
        /// </summary>
        private int _line = -1;
        private int _column;

        public JsonTableSerializer(string text)
        {
            _rows = LitJson.JsonMapper.ToObject(text)["rows"];
        }

        public int LineCount => _rows.Count;

        public void Parse<T>(int lineIndex, ref T value, T defaultValue = default(T))
        {
            value = ToValue(NextCell(lineIndex), defaultValue);
        }

        public void SkipField(int lineIndex)
        {
            NextCell(lineIndex);
        }

        private LitJson.JsonData NextCell(int lineIndex)
        {
            if (lineIndex != _line)
            {
                _line = lineIndex;
                _column = 0;
            }
            LitJson.JsonData row = _rows[lineIndex];
            int column = _column++;
            // Reading past the end of a short row gives null, so those fields take their defaults.
            return column < row.Count ? row[column] : null;
        }

        private static T ToValue<T>(LitJson.JsonData cell, T defaultValue)
        {
            object raw = cell == null ? null
                : cell.IsString ? (string)cell
                : cell.IsInt ? (int)cell
                : cell.IsLong ? (long)cell
                : cell.IsDouble ? (double)cell
                : cell.IsBoolean ? (object)(bool)cell : null;
            // An empty string cell, or a null, object or array cell, also gives the default.
            if (raw == null || "".Equals(raw))
            {
                return defaultValue;
            }
            Type type = typeof(T);
            try
            {
                if (type.IsEnum)
                {
                    // Enum cells are names ("GOLD") or numbers.
                    return raw is string name ? (Enum.TryParse(type, name, true, out object e) ? (T)e : defaultValue)
                        : (T)Enum.ToObject(type, System.Convert.ToInt64(raw));
                }
                // Uses the invariant culture, so a string cell "1.5" read into a float gives 1.5
                // whatever the device locale.
                return (T)System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                LogManager.LogError("表格数据无法转换: ", raw, " -> ", type.Name);
                return defaultValue;
            }
        }
    }
}
