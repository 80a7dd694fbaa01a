/*
 * Declares a key-value store that sets and returns its entities as a whole sequence. Also declares
 * a listener that is told the keyspace, domain type and store before reads and after writes.
 */
using System;
using System.Collections.Generic;


namespace Mmo.Data
{
    public interface IKeyValueOperationListener
    {
        void OnBeforeRead(String keySpace, Type domainType, IKeyValueStore store);

        void OnAfterWrite(String keySpace, Type domainType, IKeyValueStore store);

    }

    public interface IKeyValueStore
    {
        void SetAll(System.Collections.IEnumerable entities);

        System.Collections.IEnumerable GetAll();
    }
}
