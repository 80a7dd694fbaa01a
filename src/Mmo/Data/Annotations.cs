using System;

namespace Mmo.Data
{
    // An entity class is any Java class that represents the data that is to be made persistent in the data store,
    // but most commonly indicated by the Entity annotations.
    // https://www.mongodb.com/how-to/containers-orchestration-data-entities-kubernetes/
    [AttributeUsage(AttributeTargets.Class)]
    public class Entity : Attribute
    {
    }
    // Applying Id declares one or more persistent properties of the entity class that provide the unique object identifier.
    // Needs to be one of the following types: long, Long, int, Integer, java.math.BigInteger, and String.
    [AttributeUsage(AttributeTargets.Property)]
    public class Id : Attribute
    {
        public string value {get;}

        public Id(){}

        public Id(string value)
        {
            this.value = value;
        }
    }
    
    // Applying Column declares a property of the entity class that is to be treated as persistent, 
    // as these persistent properties constitute the persistent state of an entity, the values for which are typically persisted to and retrieved 
    // from a row in a table in the database under control of the persistence provider.
    [AttributeUsage(AttributeTargets.Property)]
    public class Column : Attribute 
    {
        public string value {get;}

        public Column(){}

        public Column(string value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Names the store space an entity belongs to; entities without it get a null key space.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class KeySpace : Attribute
    {
        public string value {get;}

        public KeySpace(string value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Marker: repositories with PlayerPrefsRepositoryBean get a PlayerPrefs listener attached.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InMemRepositoryBean : Attribute {}

    [AttributeUsage(AttributeTargets.Class)]
    public class PlayerPrefsRepositoryBean : Attribute {}

    [AttributeUsage(AttributeTargets.Class)]
    public class ResourcesRepositoryBean : Attribute {}

    [AttributeUsage(AttributeTargets.Class)]
    public class PersistentDataPathRepositoryBean : Attribute {}
}
