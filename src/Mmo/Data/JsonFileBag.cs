/*
 * Attribute for classes that names a location, stored as an object and settable after
 * construction; the parameterless form leaves it null.
 */
using System;
namespace Mmo.Data
{
    [AttributeUsage(AttributeTargets.Class)]
    public class JsonFileBag : Attribute
    {
        public object location { get; set; }

        public JsonFileBag() { }

        public JsonFileBag(String location)
        {
            this.location = location;
        }

    }
}
