using System;
using System.Collections.Generic;
using LitJson;
using Mmo.Data;
using UnityEngine;

/// <summary>
/// Makes repositories of config rows: each entity type is registered with the Resources JSON file
/// and the key (table) holding its rows; the repository is filled once when it is made.
/// </summary>
public class GameDefRepositoryFactory : IRepositoryFactory
{
    private readonly Dictionary<Type, StoreEntityInformation> _tables = new Dictionary<Type, StoreEntityInformation>();
    private readonly DefaultRepositoryFactory _factory = new DefaultRepositoryFactory();

    public void AddConfigTableMeta(Type entityType, string resourceLocation, string keySpace)
    {
        _tables[entityType] = new StoreEntityInformation
        {
            entityType = entityType, resourceLocation = resourceLocation, keySpace = keySpace
        };
    }

    public T GetRepository<T>()
    {
        T repository = _factory.GetRepository<T>();
        var operations = (IKeyValueOperations)typeof(T).GetProperty("operations").GetValue(repository);
        var info = (IEntityInformation)typeof(T).GetProperty("entityInformation").GetValue(repository);
        StoreEntityInformation table = _tables[info.GetJavaType()];

        TextAsset asset = Resources.Load<TextAsset>(table.resourceLocation);
        JsonData rows = JsonMapper.ToObject(asset.text)[table.keySpace];
        for (int i = 0; i < rows.Count; i++)
        {
            object entity = JsonMapper.ToObject(rows[i].ToJson(), table.entityType);
            operations.Insert(info.GetRequiredId(entity), entity);
        }
        Debug.LogFormat("[GameDefRepositoryFactory] {0} rows of {1} from {2}", rows.Count, table.keySpace, table.resourceLocation);
        return repository;
    }
}
