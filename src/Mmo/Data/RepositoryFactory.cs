/*
 * Creates repository instances from their type alone. GetRepositoryMetadata reads the entity type
 * and id type from the repository's IRepository<,> interface. GetRepository then creates the
 * repository with its parameterless constructor. When the repository derives from the matching
 * KeyValueRepository, it injects a dictionary-backed MapKeyValueTemplate and the entity metadata
 * through two public properties. Each call builds a new repository with a new dictionary, so
 * repositories obtained separately share no stored entities.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace Mmo.Data
{
    public class RepositoryMetadata
    {
        public Type idType;
        public Type domainType;
        public Type repositoryInterface;
    }

    public class DefaultRepositoryFactory : IRepositoryFactory
    {
        private IMappingContext _mappingContext = new MappingContext();

        public T GetRepository<T>()
        {
            Type repositoryClass = typeof(T);
            RepositoryMetadata repositoryMetadata = GetRepositoryMetadata(repositoryClass);
            T instance;
            instance = (T) Activator.CreateInstance(repositoryClass);
            // For a repository of Item keyed by long this is KeyValueRepository<Item, long>; a
            // repository that does not derive from it gets no operations or entityInformation set.
            Type keyValueRepositoryType = typeof(KeyValueRepository<,>).MakeGenericType(repositoryMetadata.domainType, repositoryMetadata.idType);

            object entityInformation = _mappingContext.GetEntityInformation(repositoryMetadata.domainType);

            bool isKeyValue = keyValueRepositoryType.IsAssignableFrom(repositoryClass);

            if (isKeyValue)
            {
                // Only classes marked PlayerPrefsRepositoryBean get a PlayerPrefsHandler listener;
                // all others pass null.
                bool isPlayerPrefsBean = repositoryClass.GetCustomAttribute<PlayerPrefsRepositoryBean>() != null;
                IKeyValueOperationListener keyValueOperationListener = null;
                if (isPlayerPrefsBean) 
                {
                    keyValueOperationListener = new PlayerPrefsHandler();
                }


                MapKeyValueTemplate values = new MapKeyValueTemplate(
                    (System.Collections.IDictionary)
                    Activator.CreateInstance(
                        typeof(Dictionary<,>).MakeGenericType(repositoryMetadata.idType, repositoryMetadata.domainType)),
                        _mappingContext,
                        keyValueOperationListener);

                // The repository type must expose public settable properties named operations and
                // entityInformation, or GetProperty returns null and SetValue fails.
                repositoryClass.GetProperty("operations").SetValue(instance, values);
                repositoryClass.GetProperty("entityInformation").SetValue(instance, entityInformation);
            }

            return instance;
        }

        private RepositoryMetadata GetRepositoryMetadata(Type repositoryType)
        {
            Type entityInformationInterface = typeof(IRepository<,>);

            Type domainClass = null;
            Type idClass = null;
            foreach (var type in repositoryType.GetInterfaces())
            {
                // A constructed IRepository<,> keeps the name of its generic definition, so this
                // test matches it whatever its type arguments are. If several interfaces match,
                // the last one found wins.
                if (type.Namespace + type.Name ==
                    entityInformationInterface.Namespace + entityInformationInterface.Name)
                {
                    domainClass = type.GetGenericArguments()[0];
                    idClass = type.GetGenericArguments()[1];
                }
            }

            return new RepositoryMetadata {idType = idClass, domainType = domainClass, repositoryInterface = repositoryType};
        }
    }
}
