/*
 * Builds a new EntityInformation for the given domain type on every call.
 */
using System;

namespace Mmo.Data
{
    public class MappingContext : IMappingContext
    {
        public IEntityInformation GetEntityInformation(Type domainType)
        {
            return EntityInformation.From(domainType);
        }
    }
}
