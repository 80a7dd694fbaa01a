using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Mmo.Util;

namespace Mmo.Data
{
    /**
     * Common operations performed on key-value data stores.
     */
    public abstract class BasedKeyValueTemplate
    {

        protected IMappingContext mappingContext { get; set; }
        protected IKeyValueOperationListener listener { get; set; }

        /// <summary>
        /// Returns the size of the whole backing store, whatever type is passed.
        /// </summary>
        public long Count(System.Type entityType)
        {
            return GetStore().Count;
        }

        /// <summary>
        /// The key is the entity's own id, read through the mapping for its runtime type. The keyed
        /// overload then does the insertion.
        /// </summary>
        public T Insert<T>(T objectToInsert)
        {

            var persistentEntity = mappingContext.GetEntityInformation(objectToInsert.GetType());

            object id = persistentEntity.GetRequiredId(objectToInsert);

            return Insert<T>(id, objectToInsert);
        }

        protected abstract ICollection GetStore();

        public abstract IEnumerable<T> FindAll<T>();

        /// <summary>
        /// Copies every entity into a list before sorting, so the result is a snapshot. With an
        /// unsorted Sort the store order is kept.
        /// </summary>
        public IEnumerable<T> FindAll<T>(Sort sort, System.Type entityType)
        {
            IComparer sortComparator = ResolveSortComparator(sort, entityType);

            List<T> entities = FindAll<T>().ToList();
            if (sortComparator != null)
            {
                entities.Sort(new GenericComparer<T>(sortComparator));
            }
            return entities;
        }


        public abstract T Insert<T>(object key, T value);

        protected string ResolveKeySpace(System.Type domainType)
        {
            return mappingContext.GetEntityInformation(domainType).GetKeySpace();
        }

        /**
         * Create a sort {@link Comparator} for a given {@link Sort} that implements a chained by property and direction
         * comparison.
         *
         * @param sort the {@link Sort} definition to check, must not be {@literal null}.
         * @param entityType the target type, must not be {@literal null}.
         * @return the {@link Comparator} matching the sort.
         */
        protected IComparer ResolveSortComparator(Sort sort, System.Type entityType)
        {

            // An empty Sort yields no comparator, and FindAll then keeps the store order.
            if (sort.IsUnsorted())
            {
                return null;
            }
            Optional<IComparer> result = Optional<IComparer>.Empty();
            // Orders chain in sequence. The first is the primary key, and each later one only
            // breaks ties left by those before it.
            foreach (Order order in sort)
            {

                PropertyComparator spelSort = new PropertyComparator(entityType, order.property);

                if (Direction.DESC.Equals(order.direction))
                {
                    spelSort.Desc();
                }


                if (!result.IsPresent())
                {
                    result = Optional<IComparer>.Of(spelSort);
                }
                else
                {

                    result = result.Map(it => it.ThenComparing(spelSort));
                }
            }

            // Only reached with a comparator already built, because an empty Sort returned above.
            return result.OrElseThrow(() =>
            {
                return new System.ArgumentException(
                      "No sort definitions have been added to this CompoundComparator to compare");
            });



        }
    }
}
