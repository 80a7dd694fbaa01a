using System;
using System.Collections.Generic;
namespace Mmo.Data
{
    public interface IKeyValueOperations
    {
        T Insert<T>(T entity);

        /// <summary>
        /// The single-argument Insert has no key parameter, so any key it uses does not come from
        /// the caller.
        /// </summary>
        T Insert<T>(Object key, T entity);


        T Update<T>(Object key, T value);
        

        T FindById<T>(Object key);

        /**
    * Finds all objects of the given type.
    *
    * @return the {@link List} of objects of the given type.
    */
        IEnumerable<T> FindAll<T>();

        void DeleteAll(Type entityType);

        /// <summary>
        /// This sorted overload takes the entity type explicitly as well as T.
        /// </summary>
        IEnumerable<T> FindAll<T>(Sort sort, System.Type entityType);

        long Count(System.Type entityType);

        T DeleteById<T>(Object id, System.Type entityType);
    }
}
