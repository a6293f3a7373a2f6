using System;

namespace Cymevio.Database.Logic.Property
{
    /// <summary>
    /// Type of propertie
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// Table
        /// </summary>
        Table,
        /// <summary>
        /// View
        /// </summary>
        View,
        /// <summary>
        /// Stored procedure
        /// </summary>
        Procedure,
        /// <summary>
        /// Database
        /// </summary>
        Database,
        /// <summary>
        /// Table column
        /// </summary>
        Column,
        /// <summary>
        /// Index
        /// </summary>
        Index,
        /// <summary>
        /// Trigger
        /// </summary>
        Trigger
    }
}
