using System;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// A conceptual list of base storage types for all databases Cymevios supports.
    /// </summary>
    [Flags]
    public enum DatabaseStorageType
        : short
    {
        /// <summary>
        /// Relational Storage. A conceptual name for tabular, relational databases that allows connections as tables.
        /// </summary>
        Relational = 0,

        /// <summary>
        /// Key Value Pair Storage. A conceptual name for Document and NoSql databases that allow connections as classes, categories, or table data
        /// </summary>
        KeyValue = 1,

        /// <summary>
        /// Columnal Storage. For databases that collapse to columns, for connecting to their children as tables.
        /// </summary>
        Column = 2,

        /// <summary>
        /// A file store has files as children. A file based database that has other files that can be
        /// used as database targets is a variant of a file. Such as an MDB, with mdf files.
        /// </summary>
        File = 3,

        /// <summary>
        /// Graph Storage. For databases that store modelable Objects such as graphs, maps, tag systems.
        /// </summary>
        Graph = 4,
    }
}
