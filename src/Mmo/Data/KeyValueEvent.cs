/*
 * Immutable record of one data access event: its type, key, keyspace, domain type, payload and an
 * optional existing value. The BeforeInsert and AfterInsert factories fill in the matching event
 * type and leave existing null.
 */
using System;


namespace Mmo.Data {

    /**
     * Events emitted during data access operations
     */
    public class KeyValueEvent  {

        /// <summary>
        /// T only fixes the payload's static type; the payload is stored as object.
        /// </summary>
        public static KeyValueEvent BeforeInsert<T>(object key, string keyspace, System.Type domainType, T payload) {
            return new KeyValueEvent(KeyValueEventType.BeforeInsert, key, keyspace, domainType, payload);
        }

        public static KeyValueEvent AfterInsert<T>(object key, string keyspace, System.Type domainType, T payload) {
            return new KeyValueEvent(KeyValueEventType.AfterInsert, key, keyspace, domainType, payload);
        }

        public KeyValueEventType eventType { get; }
        public object key { get; }
        public string keyspace { get; }
        public System.Type domainType { get; }
        public object payload { get; }
        public object existing { get; }

        /// <summary>
        /// payload and existing default to null, so callers without them pass only the first four
        /// arguments.
        /// </summary>
        public KeyValueEvent(KeyValueEventType eventType, object key, string keyspace, Type domainType, object payload = null, object existing = null) {
            this.eventType = eventType;
            this.key = key;
            this.keyspace = keyspace;
            this.domainType = domainType;
            this.payload = payload;
            this.existing = existing;
        }


    }
}
