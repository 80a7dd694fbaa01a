/*
 * Gives a typed repository API over an IKeyValueOperations and uses IEntityInformation to read ids
 * and to decide between new and existing entities. Both dependencies are set through properties
 * and checked by AfterPropertiesSet; the methods below dereference them without checks. Save picks
 * Insert or Update by IsNew. Deletes resolve the id and forward it together with the type from
 * GetJavaType. Predicate and paging queries load the full, optionally sorted, result and then
 * filter or slice it in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Mmo.Data
{
    /**
      * Simple repository implementation delegating to key-value operations.
      */

    public class KeyValueRepository<T, ID> : IKeyValueRepository<T, ID>
    {

        private IEntityInformation _entityInformation;
        private IKeyValueOperations _operations;
        public IEntityInformation entityInformation { get => _entityInformation; set => _entityInformation = value; }
        public IKeyValueOperations operations { get => _operations; set => _operations = value; }

        /// <summary>
        /// Both properties must be assigned before this check is called.
        /// </summary>
        public void AfterPropertiesSet()
        {
            Assert.NotNull(_entityInformation, "EntityInformation must not be null!");
            Assert.NotNull(_operations, "KeyValueOperations must not be null!");
        }



        public S Save<S>(S entity) where S : T
        {
            Assert.NotNull(entity, "Entity must not be null!" + entityInformation.GetJavaType());

            // The cast to ID throws at runtime if the stored id object is not of type ID.
            ID key = (ID)_entityInformation.GetRequiredId(entity);

            // With the map template, Insert forwards to Update, so both branches overwrite the
            // same key there.
            return _entityInformation.IsNew(entity) ? _operations.Insert(key, entity) : _operations.Update(key, entity);
        }

        public IEnumerable<S> SaveAll<S>(IEnumerable<S> entities) where S : T
        {
            List<S> resultList = new List<S>();
            // Saves run one by one; if one throws, the earlier ones stay saved and no list is
            // returned.
            foreach (S s in entities)
            {
                resultList.Add(Save<S>(s));
            }
            return resultList;
        }


        public bool ExistsById(ID id)
        {
            // Uses the same lookup as FindById, so a null id throws ArgumentException here as
            // well.
            return FindById(id) != null;
        }

        public IEnumerable<T> FindAll()
        {
            return operations.FindAll<T>();
        }

        public T FindById(ID id)
        {
            if (id == null)
            {


                throw new ArgumentException("The given id must not be null!");
            }
            return _operations.FindById<T>(id);
        }

        public void Delete(T entity)
        {
            DeleteById((ID)(entityInformation.GetRequiredId(entity)));
        }

        public void DeleteById(ID id)
        {
            operations.DeleteById<T>(id, entityInformation.GetJavaType());
        }

        public void DeleteAll()
        {
            operations.DeleteAll(entityInformation.GetJavaType());
        }

        public void DeleteAll<S>(IEnumerable<S> entities) where S : T
        {
            foreach (S entity in entities)
            {
                Delete(entity);
            }
        }

        public long Count()
        {
            return operations.Count(entityInformation.GetJavaType());
        }
        /// <summary>
        /// Returns the first match in store order, or default(T) when nothing matches.
        /// </summary>
        public T FindOne(Predicate<T> predicate)
        {
            foreach (T t in FindAll())
            {
                if (predicate(t))
                {
                    return t;
                }
            }
            return default(T);
        }

        public IEnumerable<T> FindAll(System.Predicate<T> predicate)
        {

            List<T> result = new List<T>();
            foreach (T t in FindAll())
            {
                if (predicate(t))
                {
                    result.Add(t);
                }
            }
            return result;
        }

        public IEnumerable<T> FindAll(System.Predicate<T> predicate, Sort sort)
        {

            List<T> result = new List<T>();
            // Sorting runs before filtering, so the whole set is sorted even when few items pass.
            foreach (T t in FindAll(sort))
            {
                if (predicate(t))
                {
                    result.Add(t);
                }
            }
            return result;
        }

        public IEnumerable<T> FindAll(Sort sort)
        {
            return operations.FindAll<T>(sort, entityInformation.GetJavaType());
        }

        /// <summary>
        /// Example: offset 20 and pageSize 10 sort all entities, skip 20 (offset is cast to int)
        /// and keep up to 10. The total passed to Page comes from Count, which covers the whole
        /// store.
        /// </summary>
        public IPage<T> findAll(IPageable pageable)
        {
            // The page holds only its slice of the sorted entities.
            return new Page<T>(FindAll(pageable.sort).Skip((int)pageable.offset).Take(pageable.pageSize).ToList(), pageable, operations.Count(entityInformation.GetJavaType()));
        }
    }
}
