/*
 * Describes an entity class to the data layer: its type, how to read its id and id type, whether
 * an instance is new, and its keyspace.
 */
using System;

namespace Mmo.Data
{
    public interface IEntityInformation
    {
        Type GetJavaType();

        bool IsNew(Object entity);
         
        Object GetId(Object entity);

        Object GetRequiredId(Object entity);
        
        System.Type GetIdType();

        System.String GetKeySpace();
    }
}
