using System;

namespace Cymevio.Database.Data.Mapping
{
    /// <summary>
    /// Indicate the column is part of the primary key for a model class
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class KeyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the KeyAttribute class.
        /// </summary>
        public KeyAttribute()
        {
        }
    }
}
