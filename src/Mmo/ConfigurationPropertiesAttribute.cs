using System;

namespace Mmo
{
    /// <summary>
    /// Marks a class whose [Value] fields are filled from the environment (Env.GetProperties).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationPropertiesAttribute : Attribute
    {
    }
}
