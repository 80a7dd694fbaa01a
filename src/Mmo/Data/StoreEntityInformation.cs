/*
 * Plain settable holder for where an entity type's data comes from: a resource location, a
 * keyspace, the type and a root-elements flag.
 */
using System;

namespace Mmo.Data
{
    public class StoreEntityInformation
    {

        public string resourceLocation { get; set; }

        public bool isRootElements { get; set; }

        public string keySpace { get; set; }

        public System.Type entityType { get; set; }


    }
}
