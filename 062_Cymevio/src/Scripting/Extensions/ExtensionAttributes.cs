using System;

namespace Cymevio.Scripting.Extensions
{
    /// <summary>
    /// Category and description of a script extension class, shown in the extension catalog.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExtensionInfoAttribute : Attribute
    {
        public ExtensionInfoAttribute(string category, string description = "")
        {
            Category = category;
            Description = description;
        }

        public string Category { get; }

        public string Description { get; }
    }

    /// <summary>
    /// The type whose own members an extension class also offers (ILog, DateTime, ...).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BaseExtensionAttribute : Attribute
    {
        public BaseExtensionAttribute(Type baseType)
        {
            BaseType = baseType;
        }

        public Type BaseType { get; }
    }

    /// <summary>
    /// Marks a property whose type's members are listed as extensions under the property's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtensionAttribute : Attribute
    {
    }
}
