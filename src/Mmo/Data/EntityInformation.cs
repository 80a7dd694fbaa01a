/*
 * Derives by reflection what the data layer needs to know about one entity type: the property
 * marked Id, that property's type, a getter for its value and the optional KeySpace name. From
 * does all of this lookup and stores the results in the four fields. The other methods only read
 * those fields, so an instance does not change after From returns. IsNew and GetRequiredId both
 * read the id through GetId, which calls the stored accessor on the given entity.
 */
using System;
using System.Reflection;
using UnityEngine;
using Mmo;
using Mmo.Data;

namespace Mmo.Data
{
    public class EntityInformation : IEntityInformation
    {
        private Type _idType;
        private Type _domainClass;
        private Func<object, object> _idPropertyAccessor;
        private string _keySpace;

        /// <summary>
        /// The entity type must have a public property carrying Id; otherwise FindProperty returns
        /// null and reading PropertyType fails.
        /// </summary>
        public static EntityInformation From(Type entityClass)
        {
            PropertyInfo idMemberInfo = ReflectionUtils.FindProperty(
                entityClass,
                    (fieldInfo) => fieldInfo.GetCustomAttribute<Id>() != null);

            Type idClass = idMemberInfo.PropertyType;
            // The accessor looks the property up by name again on every call.
            Func<object, object> accessor = (entity) => entityClass.GetProperty(idMemberInfo.Name).GetValue(entity);

            // Stays null when the class has no KeySpace attribute.
            String keySpace = null;
            var keySpaceAnno = entityClass.GetCustomAttribute<KeySpace>();
            if (keySpaceAnno != null)
            {
                keySpace = keySpaceAnno.value;
            }

            return new EntityInformation() {_idType = idClass, _domainClass = entityClass, _idPropertyAccessor = accessor, _keySpace = keySpace};
        }

        public Type GetJavaType()
        {
            return _domainClass;
        }

        /// <summary>
        /// An id of a reference type counts as new when it is null. An int or long id counts as new
        /// when it is zero, so an int id of 0 gives true and 7 gives false. Any other value type
        /// throws.
        /// </summary>
        public bool IsNew(object entity)
        {
            object id = GetId(entity);
            Type idType = GetIdType();

            if (!idType.IsValueType)
            {
                return id == null;
            }

            if (id is string)
            {
                return (string) id == null;
            }

            if(id is int || id is long)
            {
                return Convert.ToInt64(id) == 0L;
            }

            throw new System.ArgumentException($"Unsupported primitive id type {idType}!");
        }

        public object GetId(object entity)
        {
            return _idPropertyAccessor(entity);
        }

        public object GetRequiredId(object entity)
        {
            Assert.NotNull(entity, "Entity must not be null!");
            
            object id = GetId(entity);

            if (id != null)
            {
                return id;
            }

            throw new System.ArgumentException($"Could not obtain required identifier from entity {entity}!");
        }

        public Type GetIdType()
        {
            return _idType;
        }

        public string GetKeySpace()
        {
            return _keySpace;
        }
    }
}
