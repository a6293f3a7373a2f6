/*
 * Attribute that tags a property or class with a group name; AllowMultiple lets several be stacked
 * on one target.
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
            // Assigns through the Name setter, so whatever is passed, null included, is stored as
            // given.
            this.Name = name;
        }
        
        public string Name
        {
            get { return name; }
            set { name = value; }
        }    
    } 
}
