namespace com.bribevex.Common
{
    /// <summary>
    /// Reads a table row field by field: each call takes the next cell of line lineIndex, in
    /// column order.
    /// </summary>
    public interface ITableSerializer
    {
        /// <summary>
        /// An empty or unconvertible cell gives defaultValue.
        /// </summary>
        void Parse<T>(int lineIndex, ref T value, T defaultValue = default(T));

        void SkipField(int lineIndex);
    }
}
