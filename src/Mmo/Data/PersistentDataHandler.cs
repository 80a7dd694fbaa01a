/*
 * A listener that builds entity information for the domain type with EntityInformation.From on
 * each read and keeps no result; writes trigger nothing.
 */
using System;
namespace Mmo.Data
{
    public class PersistentDataHandler : IKeyValueOperationListener
    {
        public void OnBeforeRead(string keySpace, Type domainType, IKeyValueStore operations)
        {
            EntityInformation entityInformation = EntityInformation.From(domainType);
        }

        public void OnAfterWrite(string keySpace, Type domainType, IKeyValueStore operations) { }
    }
}
