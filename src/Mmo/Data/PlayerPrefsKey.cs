/*
 * Attribute for classes that carries an optional string value, read-only after construction; the
 * parameterless form leaves it null.
 */
using System;
namespace Mmo.Data
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PlayerPrefsKey : Attribute
    {
        public string value { get; }
       
        public PlayerPrefsKey() { }

        public PlayerPrefsKey(string value)
        {
            this.value = value;
        }
    }
}
