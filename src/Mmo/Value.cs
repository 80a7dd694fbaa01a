/*
 * Field attribute carrying the configuration key that Env.GetProperties looks up to fill that
 * field.
 */
using System;

namespace Mmo
{
    /// <summary>
    /// 变量注入
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class Value : Attribute
    {
        public Value(string key)
        {
            this.Key = key;
        }

        public string Key { get; set; }
    }
}
