/*
 * A listener whose read and write hooks do nothing, so a template using it works only on the data
 * already held in its store.
 */
using System;
using UnityEngine;

namespace Mmo.Data
{
    /*
     * 数据本地加载
     * */
    public class ResourcesHandler : IKeyValueOperationListener
    {
        public void OnBeforeRead(string keySpace, Type domainType, IKeyValueStore operations)
        {
        }

        public void OnAfterWrite(string keySpace, Type domainType, IKeyValueStore operations)
        {
        }
    }
}
