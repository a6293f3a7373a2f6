/*
 * Attribute that carries a single name. It can be placed on classes and properties, and because
 * multiple uses are allowed, one target can hold several names.
 */
using System;
using Cymevio.Database.Base;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Data.Property
{
    [System.AttributeUsage((System.AttributeTargets.Class | System.AttributeTargets.Property), AllowMultiple = true)]
    public class PropertyAttribute : System.Attribute
    {
        private string name = string.Empty;

        public PropertyAttribute(string name)
        {
            this.Name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
