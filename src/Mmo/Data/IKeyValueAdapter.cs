/*
 * Adapter contract that returns every stored object in a named keyspace as a non-generic sequence.
 */
using System;
using System.Collections.Generic;

namespace Mmo.Data
{
    public interface IKeyValueAdapter
    {
        System.Collections.IEnumerable GetAllOf(String keyspace);
    }
}
