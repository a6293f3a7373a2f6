/*
 * Defines an attribute that tags properties or classes with a group name; AllowMultiple lets one
 * member carry several names, such as the "General" tag on container properties.
 */
using System;

namespace Cymevio.Database.Data.Property
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public class PropertyAttribute : Attribute
    {
        private string name = string.Empty;
        public PropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }
}
