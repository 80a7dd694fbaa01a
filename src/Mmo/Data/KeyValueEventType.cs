namespace Mmo.Data
{
    /// <summary>
    /// Only insert events exist here, so anything keyed on this enum cannot observe updates or
    /// deletes.
    /// </summary>
    public enum KeyValueEventType
    {
        /// <summary>
        /// Raised before a key/value pair is inserted into the back end.
        /// </summary>
        BeforeInsert,

        /// <summary>
        /// Raised after a key/value pair has been inserted into the back end.
        /// </summary>
        AfterInsert
    }
}
