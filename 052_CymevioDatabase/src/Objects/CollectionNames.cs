/*
 * Holds the names of schema metadata collections as public static readonly strings, so callers can
 * refer to each collection through a field instead of repeating the literal text; nothing else is
 * defined here.
 */
using System;

namespace Cymevio.Database.Objects
{
    public static class CollectionNames
    {
        public static readonly String ReservedWords = "ReservedWords";
        public static readonly String MetaDataCollections = "MetaDataCollections";
        public static readonly String DataSourceInformation = "DataSourceInformation";
        public static readonly String DataTypes = "DataTypes";
        public static readonly String Columns = "Columns";
        public static readonly String Tables = "Tables";
        public static readonly String Catalogs = "Catalogs";
        public static readonly String Views = "Views";
        public static readonly String ViewColumns = "ViewColumns";
        public static readonly String Indexes = "Indexes";
        public static readonly String IndexColumns = "IndexColumns";
        public static readonly String ForeignKeys = "ForeignKeys";
        public static readonly String PrimaryKeys = "PrimaryKeys";
        public static readonly String Procedures = "Procedures";
        public static readonly String Functions = "Functions";
        /// <summary>
        /// Two fields cover procedure parameters with different spellings: this one holds the name
        /// with a space, while ProcParametersTogether holds it without, so pick the one whose text
        /// the receiving side expects.
        /// </summary>
        public static readonly String ProcParameters = "Procedure Parameters";
        public static readonly String ProcParametersTogether = "ProcedureParameters";
        public static readonly String Triggers = "Triggers";
        public static readonly String Databases = "Databases";
        public static readonly String UserDefinedTypes = "UserDefinedTypes";
    }
}
