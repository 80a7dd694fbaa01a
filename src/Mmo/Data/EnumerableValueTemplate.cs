/*
 * Keeps entities in a plain IList and serves the key-value operations over it by scanning. Lookups
 * run FindAll<T>, which is the list filtered with OfType<T>, and compare each entity's id from the
 * mapping context with the key, so every id lookup is linear in the list size. Insert refuses an
 * id that is already present. Update removes any match and appends, so an updated item moves to
 * the end of the list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Mmo.Data
{
    public class EnumerableValueTemplate : BasedKeyValueTemplate, IKeyValueOperations
    {

        private IList store;


        public EnumerableValueTemplate(IList store, IMappingContext mappingContext)
        {
            this.store = store;
            this.mappingContext = mappingContext;

        }
        public override T Insert<T>(object id, T objectToInsert)
        {

            if (ContainsId<T>(id))
            {
                throw new Exception(string.Format("Cannot insert existing object with id {0}!. Please use update.",id));
            }
            string keyspace = ResolveKeySpace(objectToInsert.GetType());

            // Before and after events bracket the Add and carry the same id, keyspace and payload.
            PotentiallyPublishEvent(KeyValueEvent.BeforeInsert(id, keyspace, objectToInsert.GetType(), objectToInsert));
            store.Add(objectToInsert);
            PotentiallyPublishEvent(KeyValueEvent.AfterInsert(id, keyspace, objectToInsert.GetType(), objectToInsert));
            return objectToInsert;
        }

        private bool ContainsId<T>(object key)
        {
            return FindById<T>(key) != null;
        }

        public T Update<T>(object key, T value)
        {
            T existing = FindById<T>(key);
            if (existing != null)
            {
                // Remove takes out the first element equal to the entity that FindById found.
                store.Remove(existing);
            }
            store.Add(value);
            return value;
        }


        public T FindById<T>(object key)
        {

            IEntityInformation entityInformation = mappingContext.GetEntityInformation(typeof(T));

            // OfType<T> skips null entries and items not of type T, so objects of other types in
            // the same list are never matched.
            foreach (T entity in FindAll<T>()) { 
                if (key.Equals(entityInformation.GetId(entity)))
                {
                    return entity;
                }
            }

            // default(T) is null for reference types when no id matches.
            return default(T);
        }

        public IEnumerable FindAll()
        {
            return store;
        }

        public override IEnumerable<T> FindAll<T>()
        {
            return store.OfType<T>();
        }

        public void DeleteAll(Type entityType)
        {

            if (store is IList)
            {
               // Iterating backwards keeps the indices of items not yet visited valid while
               // RemoveAt shifts later ones. Example: with [A, B, A] and entityType A, index 2 is
               // removed and then index 0, leaving [B].
               for (int i = store.Count - 1; i >= 0; i--)
               {
                   if (entityType.IsInstanceOfType(store[i]))
                   {
                       store.RemoveAt(i);
                   }
               }
            } else if (store is IDictionary)
            {

                ((IDictionary)store).Clear();
            }
            

        }




        public T DeleteById<T>(object id, Type entityType)
        {

            // The lookup uses T only; entityType is not consulted here.
            T entity = FindById<T>(id);

            if (entity != null)
            {
                store.Remove(entity);
            }

            return entity;

        }


        /// <summary>
        /// Count in the base class reads this list's Count, which includes entities of every type.
        /// </summary>
        protected override ICollection GetStore()
        {
            return store;
        }


        // event handling
        private void PotentiallyPublishEvent(KeyValueEvent evt)
        {
        }

    }
}
