/*
 * Implements the key-value operations over an IDictionary keyed by entity id, with an optional
 * listener called around reads and writes. Before a read, the listener receives a private
 * IKeyValueStore view whose SetAll writes entities into the dictionary by their id, so a listener
 * can fill the store from outside before the lookup runs. After a write, it receives the same
 * view, whose GetAll exposes the dictionary values for saving. Insert and Update are the same
 * operation: an existing key is replaced, not rejected.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Mmo.Data
{

    /**
     * Map based implementation for {@link KeyValueOperations} using a {@link Map} as the backing data structure for the
     * target store.
     */
    public class MapKeyValueTemplate : BasedKeyValueTemplate, IKeyValueOperations
    {

        private IDictionary store;

        /// <summary>
        /// Created once in the constructor; it gives the listener access to this template's
        /// dictionary.
        /// </summary>
        private IKeyValueStore _keyValueStore;

        public MapKeyValueTemplate(IDictionary store, IMappingContext mappingContext,
                IKeyValueOperationListener listener)
        {

            this.store = store;
            this.mappingContext = mappingContext;
            this.listener = listener;
            _keyValueStore = new KeyValueStore(this);
        }

        public override T Insert<T>(object key, T value)
        {
            return Update<T>(key, value);
        }

        public T Update<T>(object key, T objectToUpdate)
        {

            // OnBeforeRead fires first, so a loading listener can fill the dictionary before the
            // new value is written over its key.
            listener?.OnBeforeRead(ResolveKeySpace(objectToUpdate.GetType()), objectToUpdate.GetType(), _keyValueStore);
            store[key] = objectToUpdate;

            string keyspace = ResolveKeySpace(objectToUpdate.GetType());

            listener?.OnAfterWrite(keyspace, objectToUpdate.GetType(), _keyValueStore);
            return objectToUpdate;
        }

        public T FindById<T>(object key)
        {

            System.Type type = typeof(T);


            string keyspace = ResolveKeySpace(type);
            listener?.OnBeforeRead(keyspace, type, _keyValueStore);

            // Returns default(T) when the key is absent; a stored value not of type T makes the
            // cast throw InvalidCastException.
            return store.Contains(key) ? (T)store[key] : default(T);
        }


        protected override ICollection GetStore()
        {
            return store;
        }

        private class KeyValueStore : IKeyValueStore
        {

            private readonly MapKeyValueTemplate _operation;

            public KeyValueStore(MapKeyValueTemplate operation) { _operation = operation; }

            public void SetAll(IEnumerable entities)
            {

                foreach (object entity in entities)
                {
                    // Entries are keyed by the id from the mapping context. An entity with the
                    // same id replaces the earlier one, and existing keys not in the list stay.
                    object key = _operation.mappingContext.GetEntityInformation(entity.GetType()).GetRequiredId(entity);
                    _operation.store[key] = entity;
                }
            }

            public IEnumerable GetAll()
            {
                return _operation.store.Values;
            }
        }

        public override IEnumerable<T> FindAll<T>()
        {

            System.Type type = typeof(T);
            string keyspace = ResolveKeySpace(type);
            listener?.OnBeforeRead(keyspace, type, _keyValueStore);

            // Cast<T> is lazy over Values, so a value not of type T throws during enumeration, not
            // here.
            return store.Values.Cast<T>();
        }


        public void DeleteAll(System.Type entityType)
        {
            // Clears the whole dictionary regardless of entityType; the type only picks the
            // keyspace reported to the listener.
            store.Clear();
            string keySpace = ResolveKeySpace(entityType);
            listener?.OnAfterWrite(keySpace, entityType, _keyValueStore);
        }

        public T DeleteById<T>(object id, System.Type entityType)
        {

            listener?.OnBeforeRead(ResolveKeySpace(entityType), entityType, _keyValueStore);
            // OnAfterWrite is sent only when a key was removed; a miss returns default(T) after
            // the read hook has run.
            if (store.Contains(id))
            {
                T result = (T)store[id];
                store.Remove(id);
                String keySpace = ResolveKeySpace(entityType);

                listener?.OnAfterWrite(keySpace, entityType, _keyValueStore);

                return result;
            }
            return default(T);
        }
    }
}
