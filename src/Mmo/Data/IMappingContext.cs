/*
 * Gives the data layer the IEntityInformation metadata for a given domain type.
 */
using System;
namespace Mmo.Data
{
    public interface IMappingContext
    {
        IEntityInformation GetEntityInformation(System.Type domainType);
    }
}
